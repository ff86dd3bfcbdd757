using System;
using System.Collections.Generic;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// The ranked ladder, its tiers from the lowest rank up. A win streak of streakLength wins
    /// earns the streak bonus star in tiers that give one.
    /// </summary>
    [Serializable]
    public class PvpRankConfig
    {
        public int streakLength = 3;
        public List<PvpTierConfig> tiers = new List<PvpTierConfig>();

        /// <summary>
        /// Ranks past the last tier belong to it, ranks below the first to the first.
        /// </summary>
        public PvpTierConfig GetTierConfig(int rank)
        {
            foreach (PvpTierConfig tier in tiers)
            {
                if (rank <= tier.lastRank || tier.isMaxTier)
                {
                    return tier;
                }
            }
            return tiers[tiers.Count - 1];
        }
    }
}
