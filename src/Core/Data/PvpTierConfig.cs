using System;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// One tier of the ranked ladder: its ranks, the stars each rank holds, the stars a win and a
    /// loss move (a loss moves zero or less), whether win streaks earn a bonus star, and what
    /// reaching one of its ranks or the tier itself gives. The max tier has no ranks to fill.
    /// </summary>
    [Serializable]
    public class PvpTierConfig
    {
        public string name;
        public int firstRank;
        public int lastRank;
        public int starsPerRank;
        public int starsPerWin = 1;
        public int starsPerLoss;
        public bool streakStars;
        public bool isMaxTier;
        public int rankUpGems;
        public int rankUpSilver;
        public int tierUpGems;
        public int tierUpSilver;
    }
}
