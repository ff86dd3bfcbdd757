/*
 * Builds QuestPanelView.DataArgs for regular quests. It looks the quest up in QuestDataService,
 * translates its title and description, and copies its relevant factions and reward tiers along
 * with the supplied reward. The public CreateArgs then adds progress, goal and the "new" flag. It
 * returns null when the quest id is null or empty, or when no quest config exists for it.
 */
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using BravoNor.Quests.HeroQuest;

namespace BravoNor.Quests
{
    public class NormalQuestPanelViewArgFactory : QuestPanelViewArgFactory
    {
        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationService { private get; set; }


        /// <summary>
        /// Progress, Goal and IsNewQuest are set only after the base args are built. For example,
        /// CreateArgs(id, true, 2, 5, reward) gives args showing 2 of 5 and marked new.
        /// </summary>
        public QuestPanelView.DataArgs CreateArgs(string questId, bool isNewQuest, int progress, int goal, QuestReward reward)
        {
            QuestPanelView.DataArgs dataArgs = CreateArgs(questId, reward);
            if (dataArgs == null)
            {
                return null;
            }

            dataArgs.Progress = progress;
            dataArgs.Goal = goal;
            dataArgs.IsNewQuest = isNewQuest;
            return dataArgs;
        }

        private QuestPanelView.DataArgs CreateArgs(string questId, QuestReward reward)
        {
            if (string.IsNullOrEmpty(questId))
            {
                return null;
            }

            QuestConfig quest = QuestDataService.GetQuest(questId);
            if (quest == null)
            {
                return null;
            }

            QuestPanelView.DataArgs dataArgs = new QuestPanelView.DataArgs();
            SetText(dataArgs, quest);
            SetFaction(dataArgs, quest);
            SetReward(dataArgs, quest, reward);
            return dataArgs;
        }

        private void SetText([NotNull] QuestPanelView.DataArgs args, [NotNull] QuestConfig quest)
        {
            string title = LocalizationService.TranslateString(quest.Title);
            string description = LocalizationService.TranslateString(quest.Description);
            args.Title = title;
            args.Description = description;
        }

        private void SetReward([NotNull] QuestPanelView.DataArgs args, [NotNull] QuestConfig quest, QuestReward reward)
        {
            // RewardTiers come from the quest config, while Reward is the value the caller passed
            // in.
            args.RewardTiers = quest.RewardTiers;
            args.Reward = reward;
        }

        private static void SetFaction([NotNull] QuestPanelView.DataArgs args, [NotNull] QuestConfig quest)
        {
            args.Faction = quest.RelevantFactions;
        }
    }
}
