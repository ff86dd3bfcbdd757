/*
 * GetNimbleCatalog is the single path to the items, and RefreshCatalog and DebugLogCatalog both go
 * through it. Items and LastRefresh form a cache shared by all three methods. Each successful
 * refresh also hands the new items to LocalDataLocalCurrencyUpdater before the caller gets them.
 */
using System;
using BravoNor.Application;
using BravoNor.Currency;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Keeps the platform store's products as Nimble last reported them, and asks Nimble again
    /// once they are older than the refresh interval (always, before Initialize).
    /// </summary>
    public class NimbleCatalogProviderImpl : NimbleCatalogProvider
    {
        [Inject]
        public HeroesNimbleMtxFactory HeroesNimbleMtxFactory { private get; set; }
        [Inject]
        public LocalDataLocalCurrencyUpdater LocalDataLocalCurrencyUpdater { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Measured in seconds, since it is compared with TotalSeconds.
        /// </summary>
        private float TimeBetweenRefreshes;
        /// <summary>
        /// Null until the first successful refresh, and cleared again by RefreshCatalog.
        /// </summary>
        private DateTime? LastRefresh;
        private NimbleBridge_MTXCatalogItem[] Items;

        public void Initialize(float timeBetweenRefreshes)
        {
            TimeBetweenRefreshes = timeBetweenRefreshes;
        }

        public void GetNimbleCatalog(Action<bool, NimbleBridge_MTXCatalogItem[]> onCompletion)
        {
            // For example, with an interval of 300 and a refresh 120 seconds ago, the cached items
            // return without calling Nimble. At 300 seconds or more, or with no items yet, Nimble
            // is asked again.
            if (Items != null && LastRefresh.HasValue && (DateTime.UtcNow - LastRefresh.Value).TotalSeconds < TimeBetweenRefreshes)
            {
                onCompletion(true, Items);
                return;
            }
            HeroesNimbleMtxWrapper mtx = HeroesNimbleMtxFactory.GetInstance();
            mtx.RefreshAvailableItems(error =>
            {
                // On failure, the previous Items and LastRefresh stay as they were, and the caller
                // gets false with null.
                if (!error.IsNull())
                {
                    Logger.LogWarning(LogChannels.MTX, "[NimbleCatalogProvider] Refresh failed: " + error.GetReason());
                    onCompletion(false, null);
                    return;
                }
                // The cache and timestamp are set before the callback, so the currency update and
                // the caller both see the new items.
                Items = mtx.GetAvailableItems();
                LastRefresh = DateTime.UtcNow;
                LocalDataLocalCurrencyUpdater.UpdateLocalCurrency(Items);
                onCompletion(true, Items);
            });
        }

        public void RefreshCatalog()
        {
            // Clearing the timestamp makes every fetch skip the cache until a refresh succeeds,
            // even though the old Items are kept.
            LastRefresh = null;
            GetNimbleCatalog((success, items) => { });
        }

        public void DebugLogCatalog()
        {
            GetNimbleCatalog((success, items) =>
            {
                // A failed fetch passes null, which is treated as empty, so nothing is logged.
                foreach (NimbleBridge_MTXCatalogItem item in items ?? new NimbleBridge_MTXCatalogItem[0])
                {
                    Logger.LogDebug(LogChannels.MTX, "[NimbleCatalogProvider] " + item.GetSku() + ": " + item.GetPriceWithCurrencyAndFormat());
                }
            });
        }
    }
}
