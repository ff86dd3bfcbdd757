/*
 * Holds the HeroQuests feature toggle name and a factory that turns a quest id, a new flag,
 * progress, goal and reward into panel view args.
 */
using JetBrains.Annotations;
using BravoNor.Core.Data;
using BravoNor.Engine.Data;

namespace BravoNor.Quests.HeroQuest
{
    public static class HeroQuestConstants
    {
        public const string HERO_QUEST_FEATURE_TOGGLE_NAME = "HeroQuests";
    }
    
    public interface QuestPanelViewArgFactory
    {
        /// <summary>
        /// Marked CanBeNull, so callers must handle a null result.
        /// </summary>
        [CanBeNull] QuestPanelView.DataArgs CreateArgs(
            string questId,
            bool isNewQuest,
            int progress,
            int goal,
            QuestReward reward);
    }
}
