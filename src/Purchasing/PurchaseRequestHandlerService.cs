/*
 * Buys by sku, or fulfills an unfulfilled receipt, and passes one PurchaseRequestResult to the
 * callback. The result enum groups outcomes by stage, with sku validation, then platform purchase,
 * then fulfillment, and ends with Success.
 */
using System;

namespace BravoNor.Purchasing
{

    public interface PurchaseRequestHandlerService {
        
        void RequestPurchase(string sku, Action<PurchaseRequestResult> onCompletion);

        void RequestFulfillment(PurchaseReceipt unfulfilledPurchaseReceipt, Action<PurchaseRequestResult> onCompletion);
    }

    public enum PurchaseRequestResult
    {
        /// <summary>
        /// Unknown is 0, the default value of an unset result.
        /// </summary>
        Unknown,
        // Sku Validation
        SkuValidationInvalid,
        SkuValidationError,
        // Platform Purchase
        PlatformPurchaseDelayedApproval,
        PlatformPurchaseError,
        PlatformPurchaseUserCancel,
        PlatformPurchaseErrorNotMessagedByGame,
        PlatformPurchaseErrorNotCharged,
        // Fulfillment
        FulfillRvsFailure,
        FulfillInsufficientCurrency,
        FulfillAlreadyGranted,
        FulfillError,
        Success
    }
}
