using BravoNor.Core.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.GameOver;
using BravoNor.LocalDataStore;

namespace BravoNor.PVP
{
    /// <summary>
    /// Applies a ranked win: the tier's stars for a win, plus a streak star when this win makes a
    /// streak in a tier that gives one; stars past a full rank carry into the next rank, and
    /// reaching a rank or a tier keeps its rewards for the game over screens.
    /// </summary>
    public class RankedWinPvpDataUpdater : IExecutable
    {
        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public PvpRankConfigService PvpRankConfigService { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public void Execute()
        {
            PvpRankConfig config = PvpRankConfigService.GetConfig();
            PvpData newPvpData = PvpDataService.GetPvpData().Clone();
            PvpTierConfig startTier = config.GetTierConfig(newPvpData.Rank);

            // The consecutive wins counted so far do not include this one.
            bool isStreak = LocalDataProvider.GetLocalData().ConsecutivePvpWins + 1 >= config.streakLength;
            newPvpData.StreakStars = startTier.streakStars && isStreak ? 1 : 0;
            newPvpData.Stars += startTier.starsPerWin + newPvpData.StreakStars;

            PvpRewardsService.RankUpRewards = null;
            PvpRewardsService.TierUpRewards = null;
            PvpTierConfig tier = startTier;
            while (!tier.isMaxTier && newPvpData.Stars > tier.starsPerRank)
            {
                newPvpData.Stars -= tier.starsPerRank;
                newPvpData.Rank++;
                tier = config.GetTierConfig(newPvpData.Rank);
                PvpRewardsService.RankUpRewards = CreateRewards(tier.rankUpGems, tier.rankUpSilver);
            }
            if (tier != startTier)
            {
                PvpRewardsService.TierUpRewards = CreateRewards(tier.tierUpGems, tier.tierUpSilver);
            }
            PvpDataService.UpdatePvpData(newPvpData);
        }

        private static Rewards CreateRewards(int gems, int silver)
        {
            var rewards = new Rewards { Gems = gems, Silver = silver };
            return rewards.HasRewards() ? rewards : null;
        }
    }
}
