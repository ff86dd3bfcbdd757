using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Play Count cards of the local player's side that pass the filters; -1 turns a number filter
    /// off and Invalid means any faction.
    /// </summary>
    public class PlayCardsQuestEventConfig : QuestEventConfig
    {
        public int Count;
        public int Subtype = -1;
        public int MaxCost = -1;
        public int MinCost = -1;
        public bool FigtherOnly;
        public bool EffectOnly;
        public FactionType Faction = FactionType.Invalid;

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
