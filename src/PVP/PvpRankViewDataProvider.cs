/*
 * Builds the PvpRankProfileData that the rank badges show, from either the current or the previous
 * PvpData. Each call reads the rank config and takes the tier config for the data's rank. It
 * copies the rank, stars and streak stars, and asks the star, frame and icon providers for sprites
 * for both the rank and the next rank.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Dtos;

namespace BravoNor.PVP
{
    /// <summary>
    /// What the rank badges show for the player's PvP standing, now and before the last change.
    /// </summary>
    public class PvpRankViewDataProvider
    {
        [Inject]
        public PvpDataService PvpDataService { private get; set; }

        [Inject]
        public PvpRankConfigService PvpRankConfigService { private get; set; }

        [Inject]
        public PvpRankStarProvider StarProvider { private get; set; }

        [Inject]
        public PvpRankFrameProvider FrameProvider { private get; set; }

        [Inject]
        public PvpRankIconProvider IconProvider { private get; set; }

        public virtual PvpRankProfileData GetCurrentProfileData()
        {
            return CreateProfileData(PvpDataService.GetPvpData());
        }

        public virtual PvpRankProfileData GetPreviousProfileData()
        {
            // Goes through the same mapping as the current data, so a screen can show the standing
            // before and after the last change.
            return CreateProfileData(PvpDataService.GetPreviousPvpData());
        }

        private PvpRankProfileData CreateProfileData(PvpData data)
        {
            PvpRankConfig config = PvpRankConfigService.GetConfig();
            PvpTierConfig tier = config.GetTierConfig(data.Rank);
            // Max tier has no rank beyond it, so the next rank is the current one and the
            // next-rank sprites equal the current ones; rank 7 below max tier gives next rank 8.
            int nextRank = tier.isMaxTier ? data.Rank : data.Rank + 1;
            return new PvpRankProfileData
            {
                CurrentRank = data.Rank,
                IsMaxTier = tier.isMaxTier,
                CurrentStars = data.Stars,
                TotalStarsInRank = tier.starsPerRank,
                TierName = tier.name,
                NextRank = nextRank,
                StreakStars = data.StreakStars,
                StarForRankSprite = StarProvider.GetSpriteAt(data.Rank),
                StarForNextRankSprite = StarProvider.GetSpriteAt(nextRank),
                FrameForRankSprite = FrameProvider.GetSpriteAt(data.Rank),
                FrameForNextRankSprite = FrameProvider.GetSpriteAt(nextRank),
                IconForRankSprite = IconProvider.GetSpriteAt(data.Rank),
                IconForNextRankSprite = IconProvider.GetSpriteAt(nextRank)
            };
        }
    }
}
