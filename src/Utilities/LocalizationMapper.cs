using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Maps localization keys to the translated strings read from the cached localized strings
    /// file. A key with no translation comes back unchanged.
    /// </summary>
    public class LocalizationMapper
    {
        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public LocalizedStringReader LocalizedStringReader { private get; set; }

        private Dictionary<string, string> Strings = new Dictionary<string, string>();

        /// <summary>
        /// Rereads the cached file, so strings copied in since the last load take effect.
        /// </summary>
        public virtual void Reload()
        {
            Strings = LocalizedStringReader.ReadStrings(FilePaths.GetLocalizedStringDataCachePath());
        }

        public virtual bool HasKey(string key)
        {
            return key != null && Strings.ContainsKey(key);
        }

        public virtual string TranslateString(string key)
        {
            string translation;
            if (key != null && Strings.TryGetValue(key, out translation))
            {
                return translation;
            }
            return key;
        }
    }
}
