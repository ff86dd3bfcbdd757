/*
 * The getters serve the values fixed in Init, so a later change of the device locale shows only in
 * a new instance.
 */
using System.Globalization;
using BravoNor.Common.Localization;

namespace BravoNor.Common
{
    /// <summary>
    /// The device's locale, sanitized to one the game supports, read once when it is created.
    /// </summary>
    public class PlatformLocaleProvider : LocaleProvider
    {
        [Inject]
        public ILanguageQuerier LanguageQuerier { private get; set; }

        [Inject]
        public IDetectedLocaleSanitizer LocaleSanitizer { private get; set; }

        [Inject]
        public BravoNor.Engine.ChannelLogger Logger { private get; set; }

        private DetectedLocale DetectedLocale;
        private CultureInfo CultureInformation;

        /// <summary>
        /// Runs after injection, because the querier, sanitizer and logger are only available once
        /// injected.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            DetectedLocale = LocaleSanitizer.GetSanitizedLocale(LanguageQuerier.GetDetectedLocale());
            // The CultureInfo is built once from the sanitized locale, not from the raw device
            // values.
            CultureInformation = DetectedLocale.ToCultureInfo();
            Logger.LogDebug("LOC", "Sanitized device locale is: " + CultureInformation);
        }

        public string GetCountryCode()
        {
            return DetectedLocale.Country;
        }

        public string GetLanguageCode()
        {
            return DetectedLocale.Language;
        }

        public CultureInfo GetCultureInfo()
        {
            return CultureInformation;
        }
    }
}
