using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// The server's count of purchases per product, with the lifetime cash spend in cents and the
    /// time of the last cash purchase in milliseconds since the Unix epoch (0 for none).
    /// </summary>
    public class PurchaseHistorySummary
    {
        public Dictionary<string, int> ProductPurchaseCounts = new Dictionary<string, int>();
        public long LifetimeCashSpend;
        public long LastCashPurchase;
    }
}
