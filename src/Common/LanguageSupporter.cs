/*
 * Answers whether a culture-style language code is in a fixed set, ignoring letter case.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Common
{
	public class LanguageSupporter
	{
		private HashSet<string> LanguagesSupported;
		
		[PostConstruct]
		public void PostConstruct()
		{
			LanguagesSupported = new HashSet<string>
			{
				"en-us", "pt-br", "fr-fr", "fr-ca", "ja-jp", "it-it", "ko-kr", "de-de", "zh-tw", "ru-ru", "es-es", "zh-cn", "zh-hk", "zh-mo", "zh-sg", "zh-tw"
			};
		}

		public virtual bool IsLanguageSupported(string languageCode)
		{
			// PostConstruct must have run first. The input is lower-cased invariantly, so "EN-US"
			// matches "en-us".
			return LanguagesSupported.Contains(languageCode.ToLowerInvariant());
		}
	}
}
