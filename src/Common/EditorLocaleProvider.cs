/*
 * Provides the editor's locale from an EditorSpecifiedLocale component under the context view,
 * falling back to en/us. Init runs after injection: it sanitizes the chosen codes, caches the
 * result and builds a CultureInfo from it. The getters only return those cached values, so they
 * are meaningful only after Init has run.
 */
using System.Globalization;
using UnityEngine;
using BravoNor.Common.Localization;
using strange.extensions.context.api;


namespace BravoNor.Common
{
	public class EditorLocaleProvider : LocaleProvider
	{
		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject ContextView {private get; set;}
		[Inject]
		public BravoNor.Engine.ChannelLogger Logger { private get; set; }
		[Inject]
		public IDetectedLocaleSanitizer LocaleSanitizer { private get; set; }

		private CultureInfo CultureInformation ;
		private DetectedLocale DetectedLocale;

		[PostConstruct]
		public void Init()
		{
			string languageCode = "en";
			string countryCode = "us";

			EditorSpecifiedLocale[] specifiedLocales = ContextView.GetComponentsInChildren<EditorSpecifiedLocale> (true);
			// Exactly one component is required; zero or several fall back to the defaults, and
			// both cases log the same message.
			if (specifiedLocales.Length == 1) {
				languageCode = specifiedLocales [0].LanguageCode;
				countryCode = specifiedLocales [0].CountryCode;
			} else {
				Logger.LogDebug("LOC", "No Editor specified locale config found. Using en_us");
			}

			DetectedLocale = new DetectedLocale(languageCode, countryCode);
			DetectedLocale = LocaleSanitizer.GetSanitizedLocale (DetectedLocale);

			Logger.LogVerbose ("LOC", string.Format ("Sanitized DetectedLocale is language {0} and country {1}", 
				DetectedLocale.Language,
				DetectedLocale.Country));

			// For language en and country us this builds "en-us"; an unknown combination makes the
			// CultureInfo constructor throw.
			CultureInformation =  new CultureInfo(string.Format("{0}-{1}", DetectedLocale.Language, DetectedLocale.Country), false);		

			Logger.LogDebug("LOC", "Sanitized Editor specified locale is: " + CultureInformation);
		}

		public string  GetCountryCode()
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
