using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Purchasing;

namespace BravoNor.Nimble.Mtx
{
    /// <summary>
    /// Puts the purchases Nimble reports as paid but not finalized (say, from before a restart)
    /// back among the unfulfilled purchases, so the store fulfils them.
    /// </summary>
    public class NimbleRecoveredTransactionHandler
    {
        [Inject]
        public HeroesNimbleMtxFactory HeroesNimbleMtxFactory { private get; set; }
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }
        [Inject]
        public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public virtual void RegisterRecoveredTransactions()
        {
            foreach (HeroesNimbleMtxTransaction transaction in HeroesNimbleMtxFactory.GetInstance().GetRecoveredTransactions())
            {
                if (!transaction.GetError().IsNull() || string.IsNullOrEmpty(transaction.GetReceipt()))
                {
                    continue;
                }
                Logger.LogDebug(LogChannels.MTX, "[NimbleRecoveredTransactionHandler] Recovered " + transaction.GetTransactionId());
                UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(NimblePlatformPurchaseService.ToReceipt(transaction, PurchasingPlatformProvider.GetPurchasingPlatform()));
            }
        }
    }
}
