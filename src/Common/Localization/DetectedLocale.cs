/*
 * Holds an immutable language and country pair, with shared instances for the eleven locales
 * listed here. The language may carry a script suffix, as the querier builds it.
 */
namespace BravoNor.Common.Localization
{
    /// <summary>
    /// A language and country pair, both lower case as the supported-language list writes them.
    /// </summary>
    public class DetectedLocale
    {
        /// <summary>
        /// Both parts are lower case, e.g. "zh" with "tw", matching the lower-cased country the
        /// querier produces.
        /// </summary>
        public static readonly DetectedLocale EnglishUnitedStatesLocale = new DetectedLocale("en", "us");
        public static readonly DetectedLocale PortugueseBrazilLocale = new DetectedLocale("pt", "br");
        public static readonly DetectedLocale FrenchFranceLocale = new DetectedLocale("fr", "fr");
        public static readonly DetectedLocale JapaneseJapanLocale = new DetectedLocale("ja", "jp");
        public static readonly DetectedLocale ItalianItalyLocale = new DetectedLocale("it", "it");
        public static readonly DetectedLocale KoreanKoreaLocale = new DetectedLocale("ko", "kr");
        public static readonly DetectedLocale GermanGermanyLocale = new DetectedLocale("de", "de");
        public static readonly DetectedLocale ChineseChinaLocale = new DetectedLocale("zh", "cn");
        public static readonly DetectedLocale ChineseTaiwanLocale = new DetectedLocale("zh", "tw");
        public static readonly DetectedLocale RussianRussiaLocale = new DetectedLocale("ru", "ru");
        public static readonly DetectedLocale SpanishSpainLocale = new DetectedLocale("es", "es");

        /// <summary>
        /// No validation is done: null or mixed-case values are kept as given.
        /// </summary>
        public DetectedLocale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>
        /// Private setters keep an instance unchanged after construction, so the shared static
        /// instances can be handed out freely.
        /// </summary>
        public string Language { get; private set; }

        public string Country { get; private set; }
    }
}
