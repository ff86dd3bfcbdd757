/*
 * Provides country and language codes as strings, plus a .NET CultureInfo.
 */
using System.Globalization;

namespace BravoNor.Common
{
	public interface LocaleProvider
	{
		string GetCountryCode();

		string GetLanguageCode();

		CultureInfo GetCultureInfo();
	}
}
