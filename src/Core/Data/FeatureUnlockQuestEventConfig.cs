namespace BravoNor.Core.Data
{
    /// <summary>
    /// Fulfilled after GamesPlayedToFulfill games. Its progress is kept under the event id
    /// "FeatureUnlock".
    /// </summary>
    public class FeatureUnlockQuestEventConfig : QuestEventConfig
    {
        public const string FEATURE_UNLOCK_EVENT_ID = "FeatureUnlock";

        public int GamesPlayedToFulfill;

        public FeatureUnlockQuestEventConfig()
        {
            EventId = FEATURE_UNLOCK_EVENT_ID;
        }

        public override int GetGoal()
        {
            return GamesPlayedToFulfill;
        }
    }
}
