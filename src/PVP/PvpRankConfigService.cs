/*
 * Loads the PvP rank ladder config as JSON data, naming the folder and the file within it
 * separately.
 */
using BravoNor.Core.Data;
using BravoNor.Game;

namespace BravoNor.PVP
{
    /// <summary>
    /// The ranked ladder from DataAssets/Pvp/PvpRankConfig.
    /// </summary>
    public class PvpRankConfigService : JsonDataService<PvpRankConfig>
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Pvp/";
        }

        public virtual PvpRankConfig GetConfig()
        {
            // Config file name within that folder.
            return GetData("PvpRankConfig");
        }
    }
}
