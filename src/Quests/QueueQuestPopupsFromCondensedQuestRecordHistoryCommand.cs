/*
 * Turns the quest progress record history into queued quest popups. Execute passes the full record
 * list to the processor for condensing. It then builds one popup config per condensed record, with
 * a type from the final state, the progress amounts, goal and reward, and hero chain data when the
 * record names a hero. The injected parameters decide whether hero quests, non-hero quests, or
 * both are queued; configs that are filtered out are still built and then dropped.
 */
using System;
using System.Collections.Generic;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class QueueQuestPopupsFromCondensedQuestRecordHistoryCommand : Command
    {
        [Inject]
        public QueuePopupsFromRecordHistoryParams Params { private get; set; }

        [Inject]
        public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

        [Inject]
        public QuestProgressRecordHistoryProcessor QuestProgressRecordHistoryProcessor { private get; set; }

        [Inject]
        public QuestPopupQueue QuestPopupQueue { private get; set; }

        [Inject]
        public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }

        public override void Execute()
        {
            var recordList = QuestProgressRecordHistory.GetRecordList();
            var condensedRecordList = QuestProgressRecordHistoryProcessor.GenerateCondensedRecordList(recordList);

            foreach (var record in condensedRecordList)
            {
                // A record counts as a hero quest when its hero id is neither null nor empty.
                var isHeroQuest = !string.IsNullOrEmpty(record.HeroIdIfHeroQuest);
                var config = new QuestPopupConfig
                {
                    QuestId = record.QuestId,
                    QuestPopupType = GetPopupType(record.FinalState, isHeroQuest),
                    TapToContinue = true,
                    HeroQuestChainProgress = isHeroQuest
                        ? GenerateHeroQuestChainProgress(record.HeroIdIfHeroQuest, record.QuestId, QuestChainStatus.InProgress)
                        : null,
                    InitialProgress = record.InitialProgressAmount,
                    FinalProgress = record.FinalProgressAmount,
                    GoalProgress = record.TotalProgressRequiredToComplete,
                    Reward = record.QuestReward,
                };

                // && binds tighter than ||, so this reads as (hero quest and hero quests allowed)
                // or (non-hero quest and non-hero quests allowed). Example: QueueHeroQuests true
                // and QueueNonHeroQuests false queues only records with a hero id.
                if (Params.QueueHeroQuests && isHeroQuest || Params.QueueNonHeroQuests && !isHeroQuest)
                {
                    QuestPopupQueue.QueuePopup(config);
                }
            }
        }

        /// <summary>
        /// Returns the hero variant of each type when isHeroQuest is true. Any state outside the
        /// four listed cases yields Invalid, whether or not it is a hero quest.
        /// </summary>
        private QuestPopupTypeViewArg.QuestPopupType GetPopupType(ProgressionState finalState, bool isHeroQuest)
        {
            // Failed and Abandoned are shown as progress popups, so these states never get popup
            // types of their own.
            switch (finalState)
            {
                case ProgressionState.InProgress:
                case ProgressionState.Failed:
                case ProgressionState.Abandoned:
                    return isHeroQuest
                        ? QuestPopupTypeViewArg.QuestPopupType.HeroProgress
                        : QuestPopupTypeViewArg.QuestPopupType.Progress;

                case ProgressionState.Completed:
                    return isHeroQuest
                        ? QuestPopupTypeViewArg.QuestPopupType.HeroCompleted
                        : QuestPopupTypeViewArg.QuestPopupType.Completed;

                default:
                    return QuestPopupTypeViewArg.QuestPopupType.Invalid;
            }
        }

        /// <summary>
        /// Builds chain progress from the hero's quest chain list: the quest's position in that
        /// list, the list length and the first entry's overview key. Execute always passes
        /// InProgress as the status.
        /// </summary>
        private HeroQuestChainProgress GenerateHeroQuestChainProgress(
            string heroId,
            string questId,
            QuestChainStatus currentStatus)
        {
            List<QuestChainJson> heroQuests = HeroQuestChainDataService.GetDataForHero(heroId);
            int totalQuestsInChain = heroQuests.Count;

            // FindIndex gives -1 when the quest is not in the hero's chain, and that -1 is stored
            // as CurrentQuestIndex. Example: chain [q1, q2, q3] with quest q2 gives index 1 of 3.
            int currentQuestIndex = heroQuests.FindIndex(arg => arg.Id == questId);

            var overviewLocKey = string.Empty;
            // An empty chain keeps the overview key empty instead of indexing past the end of the
            // list.
            if (heroQuests.Count > 0)
            {
                overviewLocKey = heroQuests[0].OverviewLocKey;
            }

            return new HeroQuestChainProgress
            {
                HeroId = heroId,
                ChainProgressStatus = currentStatus,
                CurrentQuestIndex = currentQuestIndex,
                TotalQuestsInChain = totalQuestsInChain,
                CurrentQuestId = questId,
                OverviewLocKey = overviewLocKey
            };
        }
    }
}
