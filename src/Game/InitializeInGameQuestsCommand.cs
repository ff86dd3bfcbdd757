/*
 * Activates the quests that track progress during this match. The hero's current chain quest is
 * activated when the hero's chain status is in progress. From the provider's active quests, only
 * the one fixed id checked below is activated. Any quest whose definition lookup returns null is
 * skipped. Both paths go through ActiveInGameQuests, which hooks each quest to its trigger.
 */
using BravoNor.Quests;
using strange.extensions.command.impl;
using UnityEngine;

namespace BravoNor.Game {
    public class InitializeInGameQuestsCommand : Command {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public IHeroQuestProgressService HeroQuests { private get; set; }

        [Inject]
        public QuestDefinitionDataService QuestDefinitions { private get; set; }

        [Inject]
        public ActiveInGameQuests ActiveQuests { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        public override void Execute() {
            var heroId = GameConfig.PlayerSelectionData.HeroId;
            HeroQuestChainProgress currentHeroQuestProgress = HeroQuests.GetProgressForHero(heroId);
            
            if (ShouldActivateCurrentQuest(currentHeroQuestProgress)) {
                ActivateCurrentQuest(currentHeroQuestProgress);
            }
            
            foreach (var questId in QuestProvider.GetActiveQuests()) {
                if (questId != "aNewQuest") {
                    continue;
                }

                QuestDefinition questData = QuestDefinitions.GetDataForQuest(questId);
                if (null != questData) {
                    ActiveQuests.ActivateQuest(questId, questData);
                }
            }
        }

        private void ActivateCurrentQuest(HeroQuestChainProgress currentHeroQuestProgress) {
            var questId = currentHeroQuestProgress.CurrentQuestId;
            QuestDefinition quest = QuestDefinitions.GetDataForQuest(questId);
            if (null != quest) {
                ActiveQuests.ActivateQuest(questId, quest);
            }
        }

        private static bool ShouldActivateCurrentQuest(HeroQuestChainProgress currentHeroQuestProgress) {
            // A hero with no progress record yields null and activates nothing, and any chain
            // status other than InProgress also skips the chain quest.
            return currentHeroQuestProgress != null && currentHeroQuestProgress.ChainProgressStatus == QuestChainStatus.InProgress;
        }
    }
}
