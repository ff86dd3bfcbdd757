namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Kinds of per-id counters kept on the user (UserService.Tag / GetTagValue).
    /// </summary>
    public enum DynamicTagType
    {
        QuestProgress,
        QuestCompleted,
        LegacyQuestCompleted,
        LinearQuestProgressFeatureUnlock,
        DynamicUserLQ,
        Quest_Games_Played_To_Unlock,
        TotalHeroUsages
    }
}
