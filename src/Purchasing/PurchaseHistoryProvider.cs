/*
 * GetSummary loads the summary from the persister on the first read and keeps it in memory.
 * UpdateLocalHistory replaces both the memory copy and the file, so later reads never touch disk.
 * Every query goes through GetSummary.
 */
using System;
using System.Linq;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Answers from the last purchase history the server sent, kept on disk; with none, the player
    /// has made no purchases.
    /// </summary>
    public class PurchaseHistoryProvider : PurchaseInfoProvider
    {
        [Inject]
        public PurchaseHistorySummaryPersister PurchaseHistorySummaryPersister { private get; set; }

        private PurchaseHistorySummary Summary;

        public virtual void UpdateLocalHistory(PurchaseHistorySummary summary)
        {
            Summary = summary;
            PurchaseHistorySummaryPersister.Write(summary);
        }

        public int PurchaseCountForProduct(string productId)
        {
            int count;
            // A product with no entry counts as 0.
            return GetSummary().ProductPurchaseCounts.TryGetValue(productId, out count) ? count : 0;
        }

        public int GetTotalPurchasesCount()
        {
            // With no products the sum is 0.
            return GetSummary().ProductPurchaseCounts.Values.Sum();
        }

        public DateTime? GetLastCashPurchaseDateTime()
        {
            long lastCashPurchase = GetSummary().LastCashPurchase;
            // A stored 0 becomes null. Any other value is read as milliseconds since the Unix
            // epoch and returned in UTC.
            return lastCashPurchase == 0 ? (DateTime?)null : DateTimeOffset.FromUnixTimeMilliseconds(lastCashPurchase).UtcDateTime;
        }

        public long GetTotalCashSpendInCents()
        {
            return GetSummary().LifetimeCashSpend;
        }

        private PurchaseHistorySummary GetSummary()
        {
            if (Summary == null)
            {
                Summary = PurchaseHistorySummaryPersister.LoadOrCreate();
            }
            return Summary;
        }
    }
}
