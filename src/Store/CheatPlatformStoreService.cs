/*
 * Builds display prices for platform SKUs from the game's own catalog instead of a platform store.
 * It fetches the catalog once, looks up each requested SKU, and formats its cost in cents as a US
 * dollar string. The resulting map is handed to the caller's callback.
 */
using System;
using System.Collections.Generic;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class CheatPlatformStoreService : PlatformStoreService
    {
        private const string US_DOLLARS_AND_CENTS_FORMAT = "${0}.{1:00}";

        [Inject]
        public CatalogService CatalogService {
            private get; set;
        }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion)
        {
            CatalogService.GetCatalog((bool catalogSuccess, Catalog catalog) =>
            {
                if (!catalogSuccess)
                {
                    // On catalog failure the callback gets false and a null map, so callers must
                    // check the flag before reading the dictionary.
                    onCompletion(false, null);
                    return;
                }

                Dictionary<string, StoreData> storeData = new Dictionary<string, StoreData>();

                foreach (var skuId in platformSkuIds)
                {
                    var skuData = catalog.GetSkuFromPlatformIdentifier(skuId);
                    if (skuData == null)
                    {
                        // SKUs that are not in the catalog are left out of the map, and the
                        // request as a whole still succeeds.
                        continue;
                    }

                    // Dictionary.Add throws if the same SKU id appears twice in the input.
                    storeData.Add(skuId, new StoreData() {
                        PriceWithCurrencyAndFormat = FormatCost(skuData.Cost)
                    });
                }

                onCompletion(true, storeData);
            });
        }

        private string FormatCost(int costInCents)
        {
            // Integer division and remainder split the cents. For example, 1299 gives 12 dollars
            // and 99 cents, which prints as $12.99, and the {1:00} pad turns 5 cents into 05.
            int dollars = costInCents / 100;
            int cents = costInCents % 100;
            return string.Format(US_DOLLARS_AND_CENTS_FORMAT, dollars, cents);
        }
    }
}
