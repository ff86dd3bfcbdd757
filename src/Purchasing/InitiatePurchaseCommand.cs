using System;
using BravoNor.Application;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Buys the SKU the way the store does, with nothing to resume afterwards.
    /// </summary>
    public class InitiatePurchaseCommand : HeroesCommand
    {
        [Inject]
        public string PlatformSku { private get; set; }
        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }

        public override void Execute()
        {
            HandlePurchaseOrPopGemStoreSignal.Dispatch(PlatformSku, () => { });
        }
    }
}
