/*
 * Bridge used off device: the country code comes from LocaleProvider, the raw language code call
 * throws NotSupportedException, and the script code is always empty.
 */
using BravoNor.Common;
using BravoNor.Common.Localization;

namespace BravoNor.Application
{
    public class EditorPlatformBridge : NativePlatformBridge
    {
        [Inject]
        public LocaleProvider LocaleProvider { private get; set; }

        public string GetRawCountryCode()
        {
            return LocaleProvider.GetCountryCode();
        }

        public string GetRawLanguageCode()
        {
            throw new System.NotSupportedException("Nothing should use this. Use LocaleProvider.GetCountryCode instead.");
        }

		public string GetRawLanguageScriptCode()
		{
			return string.Empty;
		}
    }
}
