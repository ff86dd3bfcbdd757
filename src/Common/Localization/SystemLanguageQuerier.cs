using BravoNor.Application;

namespace BravoNor.Common.Localization
{
    /// <summary>
    /// The device's locale from the platform bridge. A script code is kept on the language
    /// ("zh-Hant"), as the sanitizer maps those forms; the country is lower case like the
    /// supported-language list.
    /// </summary>
    public class SystemLanguageQuerier : ILanguageQuerier
    {
        [Inject]
        public NativePlatformBridge PlatformBridge { private get; set; }

        public DetectedLocale GetDetectedLocale()
        {
            string language = PlatformBridge.GetRawLanguageCode();
            string script = PlatformBridge.GetRawLanguageScriptCode();
            if (!string.IsNullOrEmpty(script))
            {
                language = string.Format("{0}-{1}", language, script);
            }
            return new DetectedLocale(language, PlatformBridge.GetRawCountryCode().ToLowerInvariant());
        }
    }
}
