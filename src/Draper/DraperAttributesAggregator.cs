using System.Collections.Generic;

namespace BravoNor.Draper
{
    /// <summary>
    /// Asks every provider for its attributes on each call, in the order they were added; a later
    /// provider's value wins on a shared name.
    /// </summary>
    public class DraperAttributesAggregator : DraperAttributesAggregatorInterface
    {
        private readonly List<DraperAttributesProviderInterface> Providers = new List<DraperAttributesProviderInterface>();

        public void AddProvider(DraperAttributesProviderInterface draperAttributesProvider)
        {
            Providers.Add(draperAttributesProvider);
        }

        public Dictionary<string, string> GetAttributes()
        {
            var attributes = new Dictionary<string, string>();
            foreach (var provider in Providers)
            {
                foreach (var attribute in provider.GetAttributes())
                {
                    attributes[attribute.Key] = attribute.Value;
                }
            }
            return attributes;
        }
    }
}
