using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace BravoNor.Social
{
    /// <summary>
    /// Reads the rank answer: {"Ranks": [{"PersonaId", "Rank", "Stars", "StreakStars"}, ...]}.
    /// </summary>
    public class FriendRankDataConverter : IFriendRankDataConverter
    {
        public List<FriendRankData> Convert(string jsonData)
        {
            JToken ranks = JObject.Parse(jsonData)["Ranks"];
            return ranks == null ? new List<FriendRankData>() : ranks.ToObject<List<FriendRankData>>();
        }
    }
}
