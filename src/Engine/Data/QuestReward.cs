using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// What completing a quest grants. Field names are lowercase, matching the server's JSON; a null
    /// cardId means no card.
    /// </summary>
    [Serializable]
    public class QuestReward
    {
        public int gems;
        public int silver;
        public int sparks;
        public List<string> pack = new List<string>();
        public int? cardId;
    }
}
