/*
 * Computes star changes between two rank snapshots at construction and exposes them as read-only
 * results. The constructor sets WillRankUp before calling CalculateStarsToGain, which reads it.
 */
using BravoNor.PVP;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class StarRewardsCalculator : IStarRewardsCalculator
    {
        public StarRewardsCalculator(PvpRankProfileData currentData, PvpRankProfileData previousData)
        {
            PreviousData = previousData;
            WillRankUp = currentData.CurrentRank != previousData.CurrentRank;
            // A tier change counts only together with a rank change: differing tier names with an
            // unchanged rank leave WillTierUp false.
            WillTierUp = WillRankUp && currentData.TierName != previousData.TierName;

            CalculateStarsToGain(currentData, previousData);
        }

        private void CalculateStarsToGain(PvpRankProfileData currentData, PvpRankProfileData previousData)
        {
            if (WillRankUp)
            {
                // Across a rank change, the stars still missing in the old rank are added to the
                // new rank's stars: previous 3 of 5 and current 1 give 1 + (5 - 3) = 3.
                StarsToGain = currentData.CurrentStars + (previousData.TotalStarsInRank - previousData.CurrentStars);
            }
            else
            {
                StarsToGain = currentData.CurrentStars - previousData.CurrentStars;
            }

            // Only a positive gain is split: with 3 gained and StreakStars 1, StarsToGain becomes
            // 2 and StreakStarsToGain 1; zero or a loss leaves StreakStarsToGain at its default 0.
            if (StarsToGain > 0)
            {
                StarsToGain = StarsToGain - currentData.StreakStars;
                StreakStarsToGain = currentData.StreakStars;
            }
        }

        public PvpRankProfileData PreviousData { get; private set; }

        public bool WillRankUp
        {
            get;
            private set;
        }

        public bool WillTierUp
        {
            get;
            private set;
        }

        public int StarsToGain
        {
            get;
            private set;
        }

        public int StreakStarsToGain { private set; get; }
    }
}
