using System;

namespace BravoNor.Engine.Dtos
{
    /// <summary>
    /// The player's PvP standing: rank, the stars in that rank and the win-streak bonus stars.
    /// </summary>
    [Serializable]
    public class PvpData
    {
        public int Rank;
        public int Stars;
        public int StreakStars;

        public PvpData Clone()
        {
            return (PvpData)MemberwiseClone();
        }
    }
}
