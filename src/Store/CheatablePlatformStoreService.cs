/*
 * Chooses between two named store-data implementations on every call. When the debug configuration
 * turns on the cheats purchase flow, SKU price lookups go to the catalog-based service, and
 * otherwise to the Nimble service, with the callback passed through unchanged.
 */
using BravoNor.Cheats;
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public class CheatablePlatformStoreService : PlatformStoreService
    {
        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject(PlatformStoreServiceNamedInjection.CheatPlatformStoreService)]
        public PlatformStoreService CheatsPlatformStoreService { private get; set; }

        [Inject(PlatformStoreServiceNamedInjection.NimblePlatformStoreService)]
        public PlatformStoreService NimblePlatformStoreService {
            private get; set;
        }

        public void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion)
        {
            // The flag is read on each call, so changing it at runtime switches the source for the
            // next request.
            if (DebugConfig.UseCheatsPurchaseFlow)
            {
                CheatsPlatformStoreService.StoreDataForSkus(platformSkuIds, onCompletion);
            }
            else
            {
                NimblePlatformStoreService.StoreDataForSkus(platformSkuIds, onCompletion);
            }
        }
    }
}
