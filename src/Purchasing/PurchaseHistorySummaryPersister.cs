/*
 * Persists PurchaseHistorySummary through AbstractIdentityBasedPersister, giving it the file name
 * PurchaseHistorySummary.
 */
using BravoNor.Identity;

namespace BravoNor.Purchasing
{
    public class PurchaseHistorySummaryPersister : AbstractIdentityBasedPersister<PurchaseHistorySummary>
    {
        protected override string GetFileName()
        {
            return "PurchaseHistorySummary";
        }
    }
}
