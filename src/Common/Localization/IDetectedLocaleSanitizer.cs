/*
 * Takes a DetectedLocale and returns a sanitized DetectedLocale through a single method.
 */
namespace BravoNor.Common.Localization
{
	public interface IDetectedLocaleSanitizer
	{
		DetectedLocale GetSanitizedLocale(DetectedLocale sourceLocale);
	}
}
