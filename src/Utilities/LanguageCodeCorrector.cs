using BravoNor.Common;

namespace BravoNor.Utilities
{
    /**
     *  <summary>
     *      An object to get a corrected 'languageLanugageCode' and 'countryCode' 
     *      that are safe to save in our player state.
     *
     *      The issue is that some Android devices intentionally mangle their locale and country code.
     *      For MAC builds, we need to normalize them while still conforming to Facebook avatar API's language code.
     *  </summary>
     */
    public class LanguageCodeCorrector : ILanguageCodeCorrector
    {
        [Inject] public LocaleProvider LocaleProvider { private get; set; }

        public string GetCorrectedLanguageCode()
        {
            string languageCode = LocaleProvider.GetLanguageCode();
            // Only Chinese is corrected. Every other code is returned as the provider gave it,
            // without lowercasing.
            if (languageCode.ToLowerInvariant() == "zh")
            {
                var countryCode = LocaleProvider.GetCountryCode().ToLowerInvariant();
                switch (countryCode)
                {
                    // Mainland China and Singapore both map to "cn". Every other region keeps
                    // "zh".
                    case "cn":
                    case "sg":
                        languageCode = "cn";
                        break;
                    default:
                        // Fallback to zh_tw
                        break;
                }
            }
            return languageCode;
        }

    }

}
