/*
 * Holds cheat settings for the purchase flow: a SKU, a desired outcome and a service delay, set
 * through the Configure methods and read back through getters. One CheatPurchaseFlowResult value
 * is mapped onto each stage's result enum, and any value not listed for a stage means that stage
 * succeeds. It also keeps a list of deferred purchase receipts that the cheat commands later
 * approve or deny.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
    public class CheatPurchaseFlowContextImpl : CheatPurchaseFlowContext
    {
        public string Sku;
        public CheatPurchaseFlowResult DesiredResult;
        /// <summary>
        /// In seconds, returned unchanged by GetServiceDelayInSeconds.
        /// </summary>
        public float ServiceDelay;

        /// <summary>
        /// Returned by reference from GetDeferredPurchaseReceipts, so callers see and can change
        /// the live list.
        /// </summary>
        public readonly List<PurchaseReceipt> DeferredPurchaseReceipts = new List<PurchaseReceipt>();

        public void ConfigureSku(string desiredSku)
        {
            Sku = desiredSku;
        }

        public void ConfigureFlow(CheatPurchaseFlowResult desiredResult, float desiredServiceDelay)
        {
            DesiredResult = desiredResult;
            ServiceDelay = desiredServiceDelay;
        }

        public string GetSku()
        {
            return Sku;
        }

        public SkuValidationServiceResults GetSkuValidationServiceResults()
        {
            switch (DesiredResult)
            {
                case CheatPurchaseFlowResult.SkuValidationError: return SkuValidationServiceResults.Error;
                case CheatPurchaseFlowResult.SkuValidationInvalidSku: return SkuValidationServiceResults.Invalid;
            }

            // For example, PlatformDeferred yields Valid here, AskToBuy from the platform stage
            // and Success from fulfillment.
            return SkuValidationServiceResults.Valid;
        }

        public PlatformPurchaseServiceResults GetPlatformPurchaseServiceResults()
        {
            switch (DesiredResult)
            {
                case CheatPurchaseFlowResult.PlatformDeferred: return PlatformPurchaseServiceResults.AskToBuy;
                case CheatPurchaseFlowResult.PlatformUserCancel: return PlatformPurchaseServiceResults.UserCancel;
                case CheatPurchaseFlowResult.PlatformError: return PlatformPurchaseServiceResults.Error;
            }

            return PlatformPurchaseServiceResults.Success;
        }

        public PurchaseFulfillmentServiceResults GetPurchaseFulfillmentServiceResults()
        {
            switch (DesiredResult)
            {
                case CheatPurchaseFlowResult.FulfillRvsFailure: return PurchaseFulfillmentServiceResults.RvsFail;
                case CheatPurchaseFlowResult.FulfillError: return PurchaseFulfillmentServiceResults.Error;
                case CheatPurchaseFlowResult.FulfillInsufficientCurrency: return PurchaseFulfillmentServiceResults.InsufficientFunds;
                case CheatPurchaseFlowResult.FulfillAlreadyGranted: return PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted;
            }

            return PurchaseFulfillmentServiceResults.Success;
        }

        public float GetServiceDelayInSeconds()
        {
            return ServiceDelay;
        }

        public void CreateDeferredPurchaseReceipt(string platformSku)
        {
            // The GUID gives each receipt its own TransactionId, which
            // RemoveDeferredPurchaseReceipt uses to remove just that one.
            DeferredPurchaseReceipts.Add(
                new PurchaseReceipt {
                    PlatformSku = platformSku,
                    TransactionId = "CHEAT-" + Guid.NewGuid().ToString(),
                    DeviceId = "CHEAT",
                    Platform = PurchasePlatform.Cheat,
                    Receipt = "CHEAT",
                    SynergyId = "CHEAT",
                    AdditionalInfo = string.Empty
                });
        }

        public List<PurchaseReceipt> GetDeferredPurchaseReceipts()
        {
            return DeferredPurchaseReceipts;
        }

        public void RemoveDeferredPurchaseReceipt(PurchaseReceipt receipt)
        {
            // Removes every receipt with the same TransactionId; a receipt that is not in the list
            // leaves it unchanged.
            DeferredPurchaseReceipts.RemoveAll(checkReceipt => receipt.TransactionId == checkReceipt.TransactionId);
        }
    }
}
