/*
 * Keeps a list of purchase receipts that still await fulfillment, with register, remove and read
 * access.
 */
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public interface UnfulfilledPurchaseTracker {
        IList<PurchaseReceipt> GetUnfulfilledPurchaseReceipts();
        void RegisterUnfulfilledPurchaseReceipt(PurchaseReceipt receipt);
        void RemoveUnfulfilledPurchaseReceipt(PurchaseReceipt receipt);
    }
}
