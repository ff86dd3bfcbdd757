namespace BravoNor.Core.Data
{
    /// <summary>
    /// Reached once the player's PvP rank is at or above Rank.
    /// </summary>
    public class ReachPvPRankQuestEventConfig : QuestEventConfig
    {
        public int Rank;

        public override int GetGoal()
        {
            return 1;
        }
    }
}
