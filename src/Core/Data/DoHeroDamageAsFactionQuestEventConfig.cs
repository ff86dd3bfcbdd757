using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Deal Damage to the opposing hero while playing a faction; All means any faction.
    /// </summary>
    public class DoHeroDamageAsFactionQuestEventConfig : QuestEventConfig
    {
        public int Damage;
        public FactionType Faction = FactionType.All;

        public override int GetGoal()
        {
            return Damage;
        }

        public override bool CouldBeCompletedInCombat()
        {
            return true;
        }
    }
}
