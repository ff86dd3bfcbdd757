/*
 * Purchase states, listed as catalog lookup, sku validation, purchase type choice, platform
 * purchase, fulfillment, then one metrics state for each payment kind.
 */
namespace BravoNor.Purchasing
{
    public enum PurchaseState
    {
        Inactive,
        GetCatalogInfo,
        ValidatingSku,
        DeterminePurchaseType,
        PlatformPurchase,
        GetCatalogInfoForFulfillment,
        Fulfillment,
        DetermineMetricsType,
        SendPurchaseWithGemsMetrics,
        SendGemPurchaseWithCashMetrics,
        SendPurchaseWithSilverMetrics
    }
}
