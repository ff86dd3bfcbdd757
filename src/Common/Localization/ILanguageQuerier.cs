/*
 * Returns the detected locale through one parameterless method.
 */
namespace BravoNor.Common.Localization
{
	public interface ILanguageQuerier
	{
		DetectedLocale GetDetectedLocale();
	}
}
