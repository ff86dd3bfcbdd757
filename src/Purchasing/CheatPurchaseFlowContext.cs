/*
 * Sets up a scripted purchase flow: a sku, a desired CheatPurchaseFlowResult and a service delay
 * in seconds. It then returns a result enum for each stage (sku validation, platform purchase,
 * fulfillment) and keeps a list of deferred purchase receipts.
 */
using System.Collections.Generic;
using BravoNor.Engine.Dtos;

namespace BravoNor.Purchasing
{
    public interface CheatPurchaseFlowContext
    {
        void ConfigureSku(string desiredSku);

        void ConfigureFlow(CheatPurchaseFlowResult desiredResult, float desiredServiceDelay);

        string GetSku();
        SkuValidationServiceResults GetSkuValidationServiceResults();
        PlatformPurchaseServiceResults GetPlatformPurchaseServiceResults();
        PurchaseFulfillmentServiceResults GetPurchaseFulfillmentServiceResults();
        float GetServiceDelayInSeconds();

        /// <summary>
        /// Receipts are created from a platform sku, listed together and removed one at a time.
        /// </summary>
        void CreateDeferredPurchaseReceipt(string platformSku);
        List<PurchaseReceipt> GetDeferredPurchaseReceipts();
        void RemoveDeferredPurchaseReceipt(PurchaseReceipt receipt);
    }

    /// <summary>
    /// Members are grouped by stage prefix (SkuValidation, Platform, Fulfill), matching the three
    /// Get...Results getters, and end with Success.
    /// </summary>
    public enum CheatPurchaseFlowResult
    {
        SkuValidationInvalidSku,
        SkuValidationError,
        PlatformDeferred,
        PlatformUserCancel,
        PlatformError,
        FulfillRvsFailure,
        FulfillInsufficientCurrency,
        FulfillAlreadyGranted,
        FulfillError,
        Success
    }
}
