using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Purchasing;

namespace BravoNor.Nimble.Mtx
{
    /// <summary>
    /// Tells Nimble a settled purchase is done with, so it is not recovered again. Cheat receipts
    /// never went through Nimble.
    /// </summary>
    public class NimbleFinalizeFulfilledPurchaseCommand : HeroesCommand
    {
        [Inject]
        public PurchaseReceipt Receipt { private get; set; }
        [Inject]
        public HeroesNimbleMtxFactory HeroesNimbleMtxFactory { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public override void Execute()
        {
            if (Receipt.Platform == PurchasePlatform.Cheat)
            {
                return;
            }
            HeroesNimbleError error = HeroesNimbleMtxFactory.GetInstance().FinalizeTransaction(Receipt.TransactionId, transaction => { });
            if (!error.IsNull())
            {
                Logger.LogWarning(LogChannels.MTX, "[NimbleFinalizeFulfilledPurchaseCommand] " + Receipt.TransactionId + ": " + error.GetReason());
            }
        }
    }
}
