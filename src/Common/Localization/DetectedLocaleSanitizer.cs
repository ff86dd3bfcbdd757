/*
 * Maps a detected device locale to one the game can use. A locale whose culture code the injected
 * LanguageSupporter accepts is returned as is. Otherwise the locale's Language is looked up in a
 * fixed table of fallbacks, and anything not in the table becomes EnglishUnitedStatesLocale. The
 * table is built once in the constructor, but LanguageSupporter and ChannelLogger are set
 * afterwards by injection, so both must be assigned before GetSanitizedLocale runs.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common.Localization
{
    public class DetectedLocaleSanitizer : IDetectedLocaleSanitizer
    {
        private const string ENGLISH_LANGUAGE_CODE = "en";
        private const string PORTUGUESE_LANGUAGE_CODE = "pt";
        private const string FRENCH_LANGUAGE_CODE = "fr";
        private const string JAPANESE_LANGUAGE_CODE = "ja";
        private const string ITALIAN_LANGUAGE_CODE = "it";
        private const string KOREAN_LANGUAGE_CODE = "ko";
        /// <summary>
        /// Keys are matched exactly and case-sensitively against DetectedLocale.Language, so this
        /// key and the script-tagged Chinese keys only apply when Language carries the script
        /// subtag.
        /// </summary>
        private const string KOREAN_LANGUAGE_WITH_SCRIPT_CODE = "ko-Kore";
        private const string GERMAN_LANGUAGE_CODE = "de";
        private const string UNSPECIFIED_CHINESE_LANGUAGE_CODE = "zh";
        private const string TRADITIONAL_CHINESE_LANGUAGE_CODE = "zh-Hant";
        private const string SIMPLIFIED_CHINESE_LANGUAGE_CODE = "zh-Hans";
        private const string RUSSIAN_LANGUAGE_CODE = "ru";
        private const string SPANISH_LANGUAGE_CODE = "es";

        private readonly Dictionary<string, DetectedLocale> DefaultLanguageLocaleMappings;

        public DetectedLocaleSanitizer()
        {
            // Several keys share one target: "ko" and "ko-Kore" both give KoreanKoreaLocale, and
            // "zh" and "zh-Hans" both give ChineseChinaLocale, while "zh-Hant" gives
            // ChineseTaiwanLocale.
            DefaultLanguageLocaleMappings = new Dictionary<string, DetectedLocale>()
            {
                { ENGLISH_LANGUAGE_CODE, DetectedLocale.EnglishUnitedStatesLocale },
                { PORTUGUESE_LANGUAGE_CODE, DetectedLocale.PortugueseBrazilLocale },
                { FRENCH_LANGUAGE_CODE, DetectedLocale.FrenchFranceLocale },
                { JAPANESE_LANGUAGE_CODE, DetectedLocale.JapaneseJapanLocale },
                { ITALIAN_LANGUAGE_CODE, DetectedLocale.ItalianItalyLocale },
                { KOREAN_LANGUAGE_CODE, DetectedLocale.KoreanKoreaLocale },
                { KOREAN_LANGUAGE_WITH_SCRIPT_CODE, DetectedLocale.KoreanKoreaLocale },
                { GERMAN_LANGUAGE_CODE, DetectedLocale.GermanGermanyLocale },
                { UNSPECIFIED_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseChinaLocale },
                { SIMPLIFIED_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseChinaLocale },
                { TRADITIONAL_CHINESE_LANGUAGE_CODE, DetectedLocale.ChineseTaiwanLocale },
                { RUSSIAN_LANGUAGE_CODE, DetectedLocale.RussianRussiaLocale },
                { SPANISH_LANGUAGE_CODE, DetectedLocale.SpanishSpainLocale }
            };
        }

        [Inject]
        public LanguageSupporter LanguageSupporter { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public DetectedLocale GetSanitizedLocale(DetectedLocale sourceLocale)
        {
            // Supported locales pass through unchanged and keep their region; only unsupported
            // ones fall back to a table entry or to English.
            if (LanguageSupporter.IsLanguageSupported(sourceLocale.GetCultureCode()))
            {
                return sourceLocale;
            }

            ChannelLogger.LogVerbose("LOC", String.Format("Finding best compatible language for detected locale of {0}.", sourceLocale.GetCultureCode()));

            // Example: a locale with Language "pt" and an unsupported culture code returns
            // PortugueseBrazilLocale, while Language "nl" has no key and drops to the English
            // default below. The mapped locale is returned without being checked against
            // LanguageSupporter. A null Language makes ContainsKey throw ArgumentNullException.
            if (DefaultLanguageLocaleMappings.ContainsKey(sourceLocale.Language))
            {
                ChannelLogger.LogVerbose("LOC", String.Format("Best compatible language for detected locale {0} is {1}.", sourceLocale.GetCultureCode(), DefaultLanguageLocaleMappings[sourceLocale.Language].GetCultureCode()));

                return DefaultLanguageLocaleMappings[sourceLocale.Language];
            }

            ChannelLogger.LogWarning("LOC", String.Format("Couldn't find default locale mapping for {0} so defaulting to en-us.", sourceLocale.GetCultureCode()));

            return DetectedLocale.EnglishUnitedStatesLocale;
        }
    }
}
