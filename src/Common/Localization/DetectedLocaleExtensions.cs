using System.Globalization;

namespace BravoNor.Common.Localization
{
    /// <summary>
    /// Extensions for converting from <see cref="DetectedLocale"/> to <see cref="CultureInfo"/>.
    /// </summary>
    public static class DetectedLocaleExtensions
    {
        /// <summary>
        /// Result values are in <see href="http://www.unicode.org/cldr/charts/29/supplemental/language_plural_rules.html#_territoryContainment">LDML format</see>,
        /// which is the locale format Unity uses.
        /// </summary>
        /// <seealso href="http://cldr.unicode.org/translation/language-names-territories"/>
        public static CultureInfo ToCultureInfo(this DetectedLocale locale)
        {
            // The false argument means the user's overridden system settings are ignored and the
            // culture's defaults are used.
            string cultureCode = locale.GetCultureCode();
            return new CultureInfo(cultureCode, false);
        }

        /// <summary>
        /// Joins the language and country with a hyphen. For example, "en" and "us" give "en-us".
        /// Empty parts still produce a hyphen.
        /// </summary>
        public static string GetCultureCode(this DetectedLocale locale)
        {
            // LANG-CC where LANG is ISO 639 and CC is ISO 3166
            // http://www.unicode.org/reports/tr35/tr35-info.html#Default_Locale_Calculations
            string cultureCode = locale.Language + "-" + locale.Country;
            return cultureCode;
        }
    }
}
