/*
 * Supplies attributes as a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Draper
{
	public interface DraperAttributesProviderInterface
	{
		Dictionary<string, string> GetAttributes();
	}
}
