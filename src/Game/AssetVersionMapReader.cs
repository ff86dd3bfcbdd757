/*
 * Parses the version map text into a dictionary keyed by app version.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// Reads the app-version to asset-version map: one "appVersion=assetVersion" pair a line.
    /// </summary>
    public static class AssetVersionMapReader
    {
        public static Dictionary<string, string> ReadFile(string text)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            // Null text counts as empty and yields an empty map; "\r" left by CRLF endings is
            // removed by the Trim calls below.
            foreach (string line in (text ?? string.Empty).Split('\n'))
            {
                // The limit of two splits only at the first '=', so "1.2=a=b" maps key "1.2" to
                // value "a=b".
                string[] pair = line.Split(new[] { '=' }, 2);
                // Lines with no '=' or a blank key are skipped, while an empty value is kept.
                if (pair.Length == 2 && pair[0].Trim().Length > 0)
                {
                    // Indexer assignment lets a later line with a duplicate key replace the
                    // earlier one.
                    map[pair[0].Trim()] = pair[1].Trim();
                }
            }
            return map;
        }
    }
}
