using System;

namespace BravoNor.Social
{
    /// <summary>
    /// A friend's PvP standing as the server reports it.
    /// </summary>
    [Serializable]
    public class FriendRankData
    {
        public string PersonaId;
        public int Rank;
        public int Stars;
        public int StreakStars;
    }
}
