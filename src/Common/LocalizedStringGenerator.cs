/*
 * Writes generated localized strings into a LocalizedStringWriter supplied by the caller.
 */
using BravoNor.Utilities;

namespace BravoNor.Common {
	public interface LocalizedStringGenerator
	{
		void GenerateStrings(LocalizedStringWriter writer);
	}
}
