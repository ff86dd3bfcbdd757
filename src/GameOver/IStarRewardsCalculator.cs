/*
 * Exposes read-only rank results: the previous PvP profile, rank-up and tier-up flags, and star
 * counts.
 */
using BravoNor.PVP;

namespace BravoNor.GameOver
{
    public interface IStarRewardsCalculator
    {
        PvpRankProfileData PreviousData { get; }
        bool WillRankUp { get; }
        bool WillTierUp { get; }
        int StarsToGain { get; }
        int StreakStarsToGain { get; }
    }
}
