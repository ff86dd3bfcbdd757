using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// The player's wins and losses on the PvE nodes, keyed "progressionId_nodeIndex".
    /// </summary>
    [Serializable]
    public class ProgressionData
    {
        public Dictionary<string, int> Wins = new Dictionary<string, int>();
        public Dictionary<string, int> Losses = new Dictionary<string, int>();
    }
}
