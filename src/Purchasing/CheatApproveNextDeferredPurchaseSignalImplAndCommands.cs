/*
 * Cheat commands that settle a deferred purchase receipt held by CheatPurchaseFlowContext.
 * Approving removes the receipt and registers it with UnfulfilledPurchaseTracker, while denying
 * only removes it. With no deferred receipts, both commands do nothing.
 */
using BravoNor.Application;
using strange.extensions.context.api;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class CheatApproveNextDeferredPurchaseSignal : Signal
    {}

    public class CheatDenyNextDeferredPurchaseSignal : Signal
    {}

    public class CheatApproveNextDeferredPurchaseCommand : HeroesCommand
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        public override void Execute()
        {
            var deferredReceipts = CheatPurchaseFlowContext.GetDeferredPurchaseReceipts();
            if (deferredReceipts.Count == 0)
            {
                return;
            }

            // Takes the receipt at index 0; CheatPurchaseFlowContextImpl appends receipts, so
            // there it is the oldest one.
            var deferredReceiptToAccept = deferredReceipts[0];
            CheatPurchaseFlowContext.RemoveDeferredPurchaseReceipt(deferredReceiptToAccept);
            // Only the approve command registers the removed receipt for fulfillment tracking.
            UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(deferredReceiptToAccept);
        }
    }

    public class CheatDenyNextDeferredPurchaseCommand : HeroesCommand
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

        public override void Execute()
        {
            var deferredReceipts = CheatPurchaseFlowContext.GetDeferredPurchaseReceipts();
            if (deferredReceipts.Count == 0)
            {
                return;
            }

            // Denial drops the receipt without registering it anywhere.
            var deferredReceiptToAccept = deferredReceipts[0];
            CheatPurchaseFlowContext.RemoveDeferredPurchaseReceipt(deferredReceiptToAccept);
        }
    }
}
