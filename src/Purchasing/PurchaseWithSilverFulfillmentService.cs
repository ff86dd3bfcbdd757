/*
 * Fulfills a silver purchase from a request holding a sku id and reports a result.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface PurchaseWithSilverFulfillmentService
    {
        void RequestPurchaseWithSilverFulfillment(CommitPurchaseWithSilverRequest request, Action<PurchaseFulfillmentServiceResults> onCompletion);
    }
}
