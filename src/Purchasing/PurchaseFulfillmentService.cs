using System;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Grants what a SKU sells; the receipt is the platform's proof of payment for cash SKUs and
    /// null otherwise.
    /// </summary>
    public interface PurchaseFulfillmentService
    {
        void RequestFulfillment(Sku sku, PurchaseReceipt receipt, Action<PurchaseFulfillmentServiceResults> onCompletion);
    }
}
