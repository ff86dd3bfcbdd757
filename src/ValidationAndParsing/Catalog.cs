using System.Collections.Generic;
using System.Linq;

namespace ValidationAndParsing
{
    /// <summary>
    /// The SKUs and products the game sells. Lookups of unknown ids give null.
    /// </summary>
    public class Catalog
    {
        private readonly List<Sku> Skus;
        private readonly List<Product> Products;
        private readonly IDictionary<string, string> PlatformDefaultPrefixes;

        public Catalog(IEnumerable<Sku> skus, IEnumerable<Product> products, IDictionary<string, string> platformDefaultPrefixes)
        {
            Skus = skus.ToList();
            Products = products.ToList();
            PlatformDefaultPrefixes = platformDefaultPrefixes;
            foreach (Sku sku in Skus)
            {
                sku.PlatformDefaultPrefixes = platformDefaultPrefixes;
            }
        }

        public Sku GetSku(string id)
        {
            return Skus.FirstOrDefault(sku => sku.Id == id);
        }

        /// <summary>
        /// Matches the id a SKU has on any platform the catalog knows.
        /// </summary>
        public Sku GetSkuFromPlatformIdentifier(string platformIdentifier)
        {
            return Skus.FirstOrDefault(sku => PlatformDefaultPrefixes.Keys.Concat(sku.PlatformIds.Keys)
                .Any(platform => sku.GetSkuIdForPlatform(platform) == platformIdentifier));
        }

        public Product GetProduct(string id)
        {
            return Products.FirstOrDefault(product => product.Id == id);
        }

        public IList<Product> GetProducts()
        {
            return Products;
        }
    }
}
