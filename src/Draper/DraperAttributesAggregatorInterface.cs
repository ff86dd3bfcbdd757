/*
 * Collects attribute providers and returns attributes as a string-to-string dictionary, the same
 * shape each provider returns.
 */
using System.Collections.Generic;

namespace BravoNor.Draper
{
	public interface DraperAttributesAggregatorInterface
	{
		void AddProvider(DraperAttributesProviderInterface draperAttributesProvider);

		Dictionary<string, string> GetAttributes();
	}

}
