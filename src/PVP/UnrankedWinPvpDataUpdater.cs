using BravoNor.Engine.Utilities;

namespace BravoNor.PVP
{
    /// <summary>
    /// A win outside ranked leaves the standing as it is and earns no rank or tier rewards.
    /// </summary>
    public class UnrankedWinPvpDataUpdater : IExecutable
    {
        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        public void Execute()
        {
            PvpRewardsService.RankUpRewards = null;
            PvpRewardsService.TierUpRewards = null;
        }
    }
}
