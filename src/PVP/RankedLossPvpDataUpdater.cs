/*
 * Applies the ranked star change for a loss to a copy of the stored PvP data, clamps stars at zero
 * and saves the copy, then clears both pending PvP rewards.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.PVP
{
    public class RankedLossPvpDataUpdater : IExecutable
    {
        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public PvpRewardsService PvpRewardsService { private get; set; }

        [Inject]
        public TierDataProvider TierDataProvider { private get; set; }

        public void Execute()
        {
            PvpData newPvpData = CloneCurrentPvpData();

            // The configured value is added as is; for example, 1 star plus -2 gives -1, which the
            // next check clamps to 0.
            newPvpData.Stars += TierDataProvider.GetStarLossForRank(newPvpData.Rank);
            if(newPvpData.Stars < 0)
            {
                newPvpData.Stars = 0;
            }
            PvpDataService.UpdatePvpData(newPvpData);

            // With both set to null, PvpRewardsMetricsSender sends no gem events after this loss.
            PvpRewardsService.RankUpRewards = null;
            PvpRewardsService.TierUpRewards = null;
        }

        private PvpData CloneCurrentPvpData()
        {
            var pvpData = PvpDataService.GetPvpData();
            return pvpData.Clone();
        }
    }
}
