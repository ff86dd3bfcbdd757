/*
 * Gets SKU prices from the Nimble catalog provider. It requests the full item array, then for each
 * requested SKU scans the items for a matching SKU and stores that item's preformatted price
 * string. The resulting map is reported through the callback.
 */
using BravoNor.Engine;
using BravoNor.Purchasing;
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class NimblePlatformStoreService : PlatformStoreService
    {
        [Inject]
        public NimbleCatalogProvider NimbleCatalogProvider { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion)
        {
            NimbleCatalogProvider.GetNimbleCatalog((bool success, NimbleBridge_MTXCatalogItem[] items) =>
            {
                if (!success)
                {
                    // Failure is logged on the MTX channel and reported as false with a null map.
                    Logger.LogWarning("MTX", "[NimblePlatformStoreService] StoreDataForSkus FAILED");
                    onCompletion(false, null);
                    return;
                }

                Dictionary<string, StoreData> storeData = new Dictionary<string, StoreData>();
                foreach (var skuId in platformSkuIds)
                {
                    // This is a linear scan for each requested SKU, so the cost is the requested
                    // count times the catalog size. SKUs with no matching item are absent from the
                    // map.
                    foreach (var item in items)
                    {
                        if (item.GetSku() != skuId)
                        {
                            continue;
                        }

                        // The indexer overwrites existing entries. If several items share a SKU
                        // the last one in the array wins, and duplicate requested ids do not
                        // throw.
                        storeData[skuId] = new StoreData()
                        {
                            PriceWithCurrencyAndFormat = item.GetPriceWithCurrencyAndFormat()
                        };
                    }
                }

                onCompletion(true, storeData);
            });
        }
    }
}
