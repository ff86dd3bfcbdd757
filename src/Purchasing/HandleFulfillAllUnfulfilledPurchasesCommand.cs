/*
 * Works through the tracker's unfulfilled receipts one at a time, with each fulfilment callback
 * starting the next while the command stays retained. Once the list is done, the command is
 * released at once when nothing was granted. If anything was granted, it first waits for the
 * post-purchase data sync to complete.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Identity;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Tries to fulfil every paid but unfulfilled purchase, one after the other; when any was
    /// granted the inventory is synced before the command ends.
    /// </summary>
    public class HandleFulfillAllUnfulfilledPurchasesCommand : HeroesCommand
    {
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }
        [Inject]
        public HandlePurchaseFulfillmentSignal HandlePurchaseFulfillmentSignal { private get; set; }
        [Inject]
        public SyncAfterPurchaseSignal SyncAfterPurchaseSignal { private get; set; }
        [Inject]
        public SyncDataCompleteSignal SyncDataCompleteSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        private IList<PurchaseReceipt> Receipts;
        /// <summary>
        /// Index of the next receipt to send; HandleFulfillmentCompleted reads Next - 1 to get the
        /// receipt that just finished.
        /// </summary>
        private int Next;
        private bool AnyGranted;

        public override void Execute()
        {
            Receipts = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts();
            Retain();
            FulfillNext();
        }

        private void FulfillNext()
        {
            // With an empty list the command is released straight away.
            if (Next < Receipts.Count)
            {
                // Next is incremented before dispatch, so the callback sees the right receipt even
                // if it runs at once.
                HandlePurchaseFulfillmentSignal.Dispatch(Receipts[Next++], HandleFulfillmentCompleted);
            }
            else if (AnyGranted)
            {
                // The listener is added before the sync is dispatched, so a sync that completes at
                // once still releases the command.
                SyncDataCompleteSignal.AddOnce(results => Release());
                SyncAfterPurchaseSignal.Dispatch();
            }
            else
            {
                Release();
            }
        }

        private void HandleFulfillmentCompleted(PurchaseRequestResult result)
        {
            Logger.LogDebug(LogChannels.MTX, "[HandleFulfillAllUnfulfilledPurchasesCommand] " + Receipts[Next - 1].TransactionId + ": " + result);
            // FulfillAlreadyGranted counts as granted too. Because of |=, one granted receipt
            // keeps the flag true, whatever the later results are.
            AnyGranted |= result == PurchaseRequestResult.Success || result == PurchaseRequestResult.FulfillAlreadyGranted;
            FulfillNext();
        }
    }
}
