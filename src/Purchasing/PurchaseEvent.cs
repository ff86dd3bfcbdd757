/*
 * Purchase flow events: requests, service success or failure, and the payment kind chosen.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseEvent
    {
        PurchaseRequested,
        FulfillmentRequested,
        ServiceFailure,
        ServiceSuccess,
        IsPlatformPurchase,
        IsPurchaseWithGems,
        IsPurchaseWithSilver
    }
}
