/*
 * Unknown is 0, so it is the default of an unset result.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseFulfillmentServiceResults
    {
        Unknown,
        RvsFail,
        InsufficientFunds,
        PurchasingAlreadyGranted,
        Error,
        Success
    }
}
