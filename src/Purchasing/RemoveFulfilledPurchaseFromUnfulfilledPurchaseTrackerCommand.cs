/*
 * Removes the injected receipt from UnfulfilledPurchaseTracker. It is the counterpart of the
 * registration that RealPurchaseFlowRequestHandlerService makes before fulfilment.
 */
using BravoNor.Application;

namespace BravoNor.Purchasing
{
    public class RemoveFulfilledPurchaseFromUnfulfilledPurchaseTrackerCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt Receipt { private get; set; }
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        public override void Execute()
        {
            UnfulfilledPurchaseTracker.RemoveUnfulfilledPurchaseReceipt(Receipt);
        }
    }
}
