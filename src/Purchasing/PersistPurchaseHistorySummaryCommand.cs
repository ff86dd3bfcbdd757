using BravoNor.Application;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Keeps the purchase history a fulfilment reply carried as the local history.
    /// </summary>
    public class PersistPurchaseHistorySummaryCommand : HeroesCommand
    {
        [Inject]
        public PurchaseHistorySummary PurchaseHistorySummary { private get; set; }
        [Inject]
        public PurchaseHistoryProvider PurchaseHistoryProvider { private get; set; }

        public override void Execute()
        {
            PurchaseHistoryProvider.UpdateLocalHistory(PurchaseHistorySummary);
        }
    }
}
