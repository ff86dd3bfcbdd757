using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Reads the localized strings file, a JSON object of key to translated text, from the path it
    /// was copied to.
    /// </summary>
    public class AssetBundleLocalizedStringReader : LocalizedStringReader
    {
        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        public Dictionary<string, string> ReadStrings(string assetPath)
        {
            string json = FileSystem.LoadFile(assetPath);
            return (Dictionary<string, string>)JsonSerializer.Deserialize(typeof(Dictionary<string, string>), json);
        }
    }
}
