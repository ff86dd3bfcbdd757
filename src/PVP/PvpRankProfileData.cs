using System;
using UnityEngine;

namespace BravoNor.PVP
{
    /// <summary>
    /// What a PvP rank badge shows: the rank, its stars and tier, the next rank and their sprites.
    /// </summary>
    [Serializable]
    public class PvpRankProfileData
    {
        public int CurrentRank;
        public bool IsMaxTier;
        public int CurrentStars;
        public int TotalStarsInRank;
        public string TierName;
        public int NextRank;
        public Sprite StarForRankSprite;
        public Sprite StarForNextRankSprite;
        public Sprite FrameForRankSprite;
        public Sprite FrameForNextRankSprite;
        public Sprite IconForRankSprite;
        public Sprite IconForNextRankSprite;
        public int StreakStars;
        public string ProgressFormat;
    }
}
