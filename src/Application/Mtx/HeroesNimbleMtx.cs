/*
 * Adapts the bridge MTX object to the game's wrapper interface, intercepting each callback so that
 * bridge errors and transactions reach the caller already wrapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Application
{
    /// <summary>
    /// Passes the calls through to the bridge MTX component, wrapping its transactions and errors.
    /// </summary>
    public class HeroesNimbleMtx : HeroesNimbleMtxWrapper
    {
        private readonly NimbleBridge_MTX Mtx;

        public HeroesNimbleMtx(NimbleBridge_MTX mtx)
        {
            Mtx = mtx;
        }

        public void RefreshAvailableItems(Action<HeroesNimbleError> onRefreshed)
        {
            // A wrapper is created for whatever the bridge passes, including null, so the callback
            // always receives an object.
            Mtx.RefreshAvailableItems(error => onRefreshed(new HeroesNimbleErrorWrapper(error)));
        }

        public NimbleBridge_MTXCatalogItem[] GetAvailableItems()
        {
            return Mtx.GetAvailableItems();
        }

        public void PurchaseItem(string sku, Action<HeroesNimbleMtxTransaction> onPurchased)
        {
            Mtx.PurchaseItem(sku, transaction => onPurchased(new HeroesNimbleMtxTransactionWrapper(transaction)));
        }

        public IList<HeroesNimbleMtxTransaction> GetRecoveredTransactions()
        {
            // ToList builds the wrappers immediately, so the returned list is a snapshot separate
            // from the bridge's collection.
            return Mtx.GetRecoveredTransactions().Select(t => (HeroesNimbleMtxTransaction)new HeroesNimbleMtxTransactionWrapper(t)).ToList();
        }

        public HeroesNimbleError FinalizeTransaction(string transactionId, Action<HeroesNimbleMtxTransaction> onFinalized)
        {
            // The bridge's synchronous result is wrapped and returned at once; the finalized
            // transaction is wrapped later, only when the bridge invokes the callback.
            return new HeroesNimbleErrorWrapper(Mtx.FinalizeTransaction(transactionId, transaction => onFinalized(new HeroesNimbleMtxTransactionWrapper(transaction))));
        }
    }
}
