/*
 * Looks up the rank config on every call and returns starsPerLoss from the tier config that the
 * rank config gives for this rank.
 */
using strange.extensions.injector.api;
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.PVP
{
    public class TierDataProvider
    {
        [Inject]
        public PvpRankConfigService RankConfigService { private get; set; }

        public virtual int GetStarLossForRank(int rank)
        {
            PvpRankConfig rankConfig = RankConfigService.GetConfig();
            PvpTierConfig tierConfig = rankConfig.GetTierConfig(rank);
            return tierConfig.starsPerLoss;
        }
    }
}
