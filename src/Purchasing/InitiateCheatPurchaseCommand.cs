using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Store;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Buys the SKU set in the cheat context through the cheat flow, with the outcome it asks for.
    /// </summary>
    public class InitiateCheatPurchaseCommand : HeroesCommand
    {
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PurchaseRequestHandlerService CheatPurchaseRequestHandlerService { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            string sku = CheatPurchaseFlowContext.GetSku();
            CheatPurchaseRequestHandlerService.RequestPurchase(sku, result =>
                Logger.LogDebug(LogChannels.MTX, "[InitiateCheatPurchaseCommand] " + sku + ": " + result));
        }
    }
}
