using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Destroy Count of the opponent's fighters of a faction.
    /// </summary>
    public class DestroyCardsQuestEventConfig : QuestEventConfig
    {
        public int Count;
        public FactionType Faction;

        public override int GetGoal()
        {
            return Count;
        }

        public override bool CouldBeCompletedInCombat()
        {
            return true;
        }
    }
}
