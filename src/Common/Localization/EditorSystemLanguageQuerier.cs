/*
 * Reads the editor machine's current culture, taking the language from its two-letter ISO name and
 * the country from the text after the first hyphen. "en-US" gives "US"; a name with no hyphen,
 * such as "en", yields the whole name.
 */
using System.Globalization;
using System;
using BravoNor.Common.Localization;

namespace BravoNor.Common.Localization
{
	public class EditorSystemLanguageQuerier : ILanguageQuerier
	{
		public EditorSystemLanguageQuerier ()
		{
		}

		public DetectedLocale GetDetectedLocale()
		{
			CultureInfo detectedCultureInfo = CultureInfo.CurrentCulture;
			string language = detectedCultureInfo.TwoLetterISOLanguageName;

			string country = detectedCultureInfo.Name.Substring (
				detectedCultureInfo.Name.IndexOf ("-", StringComparison.OrdinalIgnoreCase) + 1);
			
			return new DetectedLocale(language, country);
		}

	}
}
