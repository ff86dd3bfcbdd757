using System;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Runs the purchase through the real flow, or the cheat flow while the debug config asks for
    /// it, and stays alive until its result is handed on.
    /// </summary>
    public class HandlePurchaseRequestCommand : HeroesCommand
    {
        [Inject]
        public string PlatformSku { private get; set; }
        [Inject]
        public Action<PurchaseRequestResult> OnCompletion { private get; set; }
        [Inject]
        public DebugConfig DebugConfig { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PurchaseRequestHandlerService RealPurchaseRequestHandlerService { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PurchaseRequestHandlerService CheatPurchaseRequestHandlerService { private get; set; }

        public override void Execute()
        {
            Retain();
            PurchaseRequestHandlerService handler = DebugConfig.UseCheatsPurchaseFlow ? CheatPurchaseRequestHandlerService : RealPurchaseRequestHandlerService;
            handler.RequestPurchase(PlatformSku, result =>
            {
                OnCompletion(result);
                Release();
            });
        }
    }
}
