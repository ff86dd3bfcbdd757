using System.Collections.Generic;

namespace ValidationAndParsing
{
    /// <summary>
    /// A purchasable item of the catalog. Cost is in cents for CASH, else in gems or silver. On a
    /// platform the SKU is known by its own id there, or else by the platform's default prefix
    /// followed by Id.
    /// </summary>
    public class Sku
    {
        public string Id;
        public int Cost;
        public PriceCurrencyTypes Currency;
        public string ProductId;
        public Dictionary<string, string> PlatformIds = new Dictionary<string, string>();

        internal IDictionary<string, string> PlatformDefaultPrefixes = new Dictionary<string, string>();

        public string GetSkuIdForPlatform(string platform)
        {
            string platformId;
            if (PlatformIds.TryGetValue(platform, out platformId))
            {
                return platformId;
            }
            string prefix;
            return PlatformDefaultPrefixes.TryGetValue(platform, out prefix) ? prefix + Id : null;
        }
    }
}
