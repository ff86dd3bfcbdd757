using System.Collections.Generic;
using BravoNor.Core.Data;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The difficulty each AI player of the match plays at, by player id.
    /// </summary>
    public class DynamicDifficultyConfigMap
    {
        private readonly Dictionary<string, DynamicDifficultyConfig> Configs = new Dictionary<string, DynamicDifficultyConfig>();

        public void SetConfigForPlayer(string playerId, DynamicDifficultyConfig config)
        {
            Configs[playerId] = config;
        }
    }
}
