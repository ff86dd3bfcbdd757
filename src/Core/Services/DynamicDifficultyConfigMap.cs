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

        /// <summary>
        /// Null when none was set for the player.
        /// </summary>
        public DynamicDifficultyConfig GetConfigForPlayer(string playerId)
        {
            DynamicDifficultyConfig config;
            return playerId != null && Configs.TryGetValue(playerId, out config) ? config : null;
        }
    }
}
