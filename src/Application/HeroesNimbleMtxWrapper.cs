/*
 * Callback-based billing contract: refresh and list the catalog items, buy an item by SKU, recover
 * earlier transactions and finalize them by id.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Application
{
    /// <summary>
    /// The game's view of the Nimble billing component.
    /// </summary>
    public interface HeroesNimbleMtxWrapper
    {
        void RefreshAvailableItems(Action<HeroesNimbleError> onRefreshed);
        NimbleBridge_MTXCatalogItem[] GetAvailableItems();
        void PurchaseItem(string sku, Action<HeroesNimbleMtxTransaction> onPurchased);
        IList<HeroesNimbleMtxTransaction> GetRecoveredTransactions();
        /// <summary>
        /// Returns an error at once, while the finalized transaction arrives later through the
        /// callback.
        /// </summary>
        HeroesNimbleError FinalizeTransaction(string transactionId, Action<HeroesNimbleMtxTransaction> onFinalized);
    }
}
