/*
 * Tests two locale rules against a stub locale. The first is the language-code corrector, which
 * changes only Chinese codes and picks the result from the country. The second is the
 * legal-document URL builder, which takes the document region from the country and otherwise falls
 * back to the language.
 */
using System.Globalization;
using BravoNor.Common;
using BravoNor.Utilities;
using SelviVik.SettingsScreen;
using Xunit;

namespace Game.Tests.Common
{
    public class LocaleRulesTests
    {
        /// <summary>
        /// Stub provider whose codes are set per case; the culture is fixed to invariant so no
        /// result depends on the machine's culture.
        /// </summary>
        private class Locale : LocaleProvider
        {
            public string Country;
            public string Language;
            public string GetCountryCode() { return Country; }
            public string GetLanguageCode() { return Language; }
            public CultureInfo GetCultureInfo() { return CultureInfo.InvariantCulture; }
        }

        /// <summary>
        /// Chinese with the Singapore region becomes "cn" whatever the case of the input; Chinese
        /// in Taiwan stays "zh"; any other language passes through unchanged, its case kept ("EN").
        /// </summary>
        [Theory]
        [InlineData("ZH", "Sg", "cn")]
        [InlineData("zh", "tw", "zh")]
        [InlineData("EN", "cn", "EN")]
        public void OnlyChineseIsCorrectedAndByRegion(string language, string country, string expected)
        {
            var corrector = new LanguageCodeCorrector { LocaleProvider = new Locale { Language = language, Country = country } };

            Assert.Equal(expected, corrector.GetCorrectedLanguageCode());
        }

        /// <summary>
        /// Country "pt" gives region "br" in the EULA path and country "cn" gives "sc"; with
        /// country "de" and language "fr" the path uses "fr", the language fallback.
        /// </summary>
        [Theory]
        [InlineData(LegalUrlBuilder.LegalWebDoc.Eula, "pt", "pt", "http://legal-docs.example/legalapp/mobileeula/US/br/GM/")]
        [InlineData(LegalUrlBuilder.LegalWebDoc.Tos, "cn", "zh", "http://legal-docs.example/legalapp/WEBTERMS/US/sc/PC/")]
        [InlineData(LegalUrlBuilder.LegalWebDoc.Privacy, "de", "fr", "http://legal-docs.example/legalapp/WEBPRIVACY/US/fr/PC/")]
        public void LegalDocsUseTheCountrysDocumentsElseTheLanguage(LegalUrlBuilder.LegalWebDoc doc, string country, string language, string expected)
        {
            Assert.Equal(expected, LegalUrlBuilder.GetLegalDocUrl(doc, new Locale { Country = country, Language = language }));
        }
    }
}
