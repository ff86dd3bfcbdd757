/*
 * Reads the localized strings at an asset path into a key-to-value dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public interface LocalizedStringReader
    {
        Dictionary<string,string> ReadStrings(string assetPath);
    }
}
