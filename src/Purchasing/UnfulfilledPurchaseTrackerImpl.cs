/*
 * Keeps an in-memory list of purchase receipts that are not yet fulfilled, identifying each
 * receipt by its TransactionId. Registering adds a receipt only if its id is new, then dispatches
 * the registered and changed signals. Removing drops every receipt with that id and dispatches the
 * changed signal only if something was removed. Readers get a copy of the list, so they can hold
 * or iterate it while receipts are added or removed.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public class UnfulfilledReceiptRegisteredSignal : Signal<PurchaseReceipt> {}
    public class UnfulfilledPurchaseTrackingChangedSignal : Signal {}

    public class UnfulfilledPurchaseTrackerImpl : UnfulfilledPurchaseTracker
    {
        [Inject]
        public UnfulfilledReceiptRegisteredSignal UnfulfilledReceiptRegisteredSignal { private get; set; }
        [Inject]
        public UnfulfilledPurchaseTrackingChangedSignal UnfulfilledPurchaseTrackingChangedSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        private readonly List<PurchaseReceipt> UnfulfilledPurchaseReceipts = new List<PurchaseReceipt>();

        public IList<PurchaseReceipt> GetUnfulfilledPurchaseReceipts()
        {
            // Returns a new list on each call, but the receipts in it are the same objects the
            // tracker holds.
            var result = new List<PurchaseReceipt>();
            result.AddRange(UnfulfilledPurchaseReceipts);
            return result;
        }

        public void RegisterUnfulfilledPurchaseReceipt(PurchaseReceipt receipt)
        {
            // Registering a receipt whose TransactionId is already present does nothing and
            // dispatches no signals.
            if(AddReceiptIfNotAlreadyRegistered(receipt))
            {
                UnfulfilledReceiptRegisteredSignal.Dispatch(receipt);
                UnfulfilledPurchaseTrackingChangedSignal.Dispatch();
            }
        }

        public void RemoveUnfulfilledPurchaseReceipt(PurchaseReceipt receipt)
        {
            Logger.LogDebug(LogChannels.MTX, "[UnfulfilledPurchaseTracker] RemoveReceipt (Id: " + receipt.TransactionId + ", Sku: " + receipt.PlatformSku + ")");
            // Matches on TransactionId only, so a different receipt object with the same id still
            // removes the entry; an unknown id removes nothing and dispatches nothing.
            var receiptsRemovedCount = UnfulfilledPurchaseReceipts.RemoveAll((PurchaseReceipt checkReceipt) => { return receipt.TransactionId == checkReceipt.TransactionId; });
            if(receiptsRemovedCount > 0)
            {
                UnfulfilledPurchaseTrackingChangedSignal.Dispatch();
            }
        }

        private bool AddReceiptIfNotAlreadyRegistered(PurchaseReceipt receipt)
        {
            Logger.LogDebug(LogChannels.MTX, "[UnfulfilledPurchaseTracker] AddReceipt (Id: " + receipt.TransactionId + ", Sku: " + receipt.PlatformSku + ")");

            if(UnfulfilledPurchaseReceipts.FindIndex((PurchaseReceipt candidate) => { return candidate.TransactionId == receipt.TransactionId; }) == -1)
            {
                UnfulfilledPurchaseReceipts.Add(receipt);
                return true;
            }
            return false;
        }
    }
}
