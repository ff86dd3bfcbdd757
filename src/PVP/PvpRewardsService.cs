using BravoNor.GameOver;

namespace BravoNor.PVP
{
    /// <summary>
    /// The rewards the last ranked result earned by reaching a new rank or tier; null when it
    /// reached none.
    /// </summary>
    public class PvpRewardsService
    {
        public Rewards RankUpRewards { get; set; }

        public Rewards TierUpRewards { get; set; }
    }
}
