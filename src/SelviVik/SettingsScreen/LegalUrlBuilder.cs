/*
 * Builds the address of a legal document by filling a per-document template with a locale code.
 * GetLegalDocUrl picks the template for the requested document. Each template's single {0} slot
 * gets the code from GetCountryLanguageCode.
 */
using System;
using BravoNor.Common;

namespace SelviVik.SettingsScreen
{
    public class LegalUrlBuilder
    {
        public enum LegalWebDoc
        {
            Eula,
            Tos,
            Privacy
        }

        private const string EULA = "http://legal-docs.example/legalapp/mobileeula/US/{0}/GM/";
        private const string IOS_EULA = "http://legal-docs.example/legalapp/mobileeula/US/{0}/OTHER";
        private const string TOS = "http://legal-docs.example/legalapp/WEBTERMS/US/{0}/PC/";
        private const string PRIVACY = "http://legal-docs.example/legalapp/WEBPRIVACY/US/{0}/PC/";

        public static string GetLegalDocUrl(LegalWebDoc docType, LocaleProvider localeProvider)
        {
            switch (docType)
            {
                case LegalWebDoc.Eula:
                    return GetEulaUrl(localeProvider);
                case LegalWebDoc.Tos:
                    return GetTosUrl(localeProvider);
                case LegalWebDoc.Privacy:
                    return GetPrivacyUrl(localeProvider);
                default:
                    // Reached only for enum values outside Eula, Tos and Privacy, such as an
                    // integer cast to LegalWebDoc.
                    throw new ArgumentOutOfRangeException("docType", docType, null);
            }
        }
        
        private static string GetEulaUrl(LocaleProvider localeProvider)
        {
            // String.Format puts the locale code into the template's {0} slot.
            return String.Format(EULA, GetCountryLanguageCode(localeProvider));
        }

        private static string GetIosEulaUrl(LocaleProvider localeProvider)
        {
            return String.Format(IOS_EULA, GetCountryLanguageCode(localeProvider));
        }

        private static string GetTosUrl(LocaleProvider localeProvider)
        {
            return String.Format(TOS, GetCountryLanguageCode(localeProvider));
        }

        private static string GetPrivacyUrl(LocaleProvider localeProvider)
        {
            return String.Format(PRIVACY, GetCountryLanguageCode(localeProvider));
        }
        
        // While we don't provide localization for many languages, we to refer player to the correct legal docs
        // based on key language/country
        private static string GetCountryLanguageCode(LocaleProvider localeProvider)
        {
            // A few country codes override the language code: mx and br map to themselves, pt maps
            // to br, and cn maps to sc. Any other country, for example de, falls back to
            // GetLanguageCode. Matching is exact and case-sensitive, so MX also takes the
            // fallback.
            string country = localeProvider.GetCountryCode();
            switch (country)
            {
                case "mx":
                    return "mx";
                case "br":
                    return "br";
                case "pt":
                    return "br";
                case "cn":
                    return "sc";
                default:
                    return localeProvider.GetLanguageCode();
            }
        }
    }
}
