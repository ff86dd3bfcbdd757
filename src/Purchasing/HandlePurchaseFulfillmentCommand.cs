using System;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Fulfils an already paid receipt through the flow that bought it: cheat receipts through
    /// the cheat flow, all others through the real one.
    /// </summary>
    public class HandlePurchaseFulfillmentCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt Receipt { private get; set; }
        [Inject]
        public Action<PurchaseRequestResult> OnCompletion { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PurchaseRequestHandlerService RealPurchaseRequestHandlerService { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PurchaseRequestHandlerService CheatPurchaseRequestHandlerService { private get; set; }

        public override void Execute()
        {
            Retain();
            PurchaseRequestHandlerService handler = Receipt.Platform == PurchasePlatform.Cheat ? CheatPurchaseRequestHandlerService : RealPurchaseRequestHandlerService;
            handler.RequestFulfillment(Receipt, result =>
            {
                OnCompletion(result);
                Release();
            });
        }
    }
}
