namespace BravoNor.Core.Data
{
    /// <summary>
    /// One goal of a quest. Progress is counted under EventId; the quest's progression names its
    /// events by it. Events count outside a match unless a subclass says they can be completed in
    /// combat.
    /// </summary>
    public abstract class QuestEventConfig : GameEventConfig
    {
        public string QuestId;
        public string EventId;

        public abstract int GetGoal();

        public virtual bool CouldBeCompletedInCombat()
        {
            return false;
        }
    }
}
