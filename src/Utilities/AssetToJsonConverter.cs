/*
 * Converts assets to JSON, either as a batch of GUIDs or one JsonEnabledAssetProcessor at a time;
 * both calls return a bool.
 */
using System.Collections.Generic;
using BravoNor.Common;

namespace BravoNor.Utilities
{
    public interface AssetToJsonConverter
    {
        bool AssetBatchToJson(IEnumerable<string> guids, string sourceFolder, string outputFolder);
        bool AssetToJson(JsonEnabledAssetProcessor asset, string path, string sourceFolder, string outputFolder);
    }
}
