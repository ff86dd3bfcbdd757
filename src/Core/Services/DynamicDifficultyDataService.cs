using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The difficulty steps of DataAssets/DynamicDifficulty/Configs; a value gets the step with the
    /// highest minimum it reaches (the first step when it reaches none).
    /// </summary>
    public class DynamicDifficultyDataService : JsonDataService<List<DynamicDifficultyConfig>>
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/DynamicDifficulty/";
        }

        public DynamicDifficultyConfig GetDifficultyConfig(int value)
        {
            List<DynamicDifficultyConfig> configs = GetData("Configs");
            DynamicDifficultyConfig chosen = configs.Count > 0 ? configs[0] : new DynamicDifficultyConfig();
            foreach (DynamicDifficultyConfig config in configs)
            {
                if (value >= config.MinimumValue && config.MinimumValue >= chosen.MinimumValue)
                {
                    chosen = config;
                }
            }
            return chosen;
        }
    }
}
