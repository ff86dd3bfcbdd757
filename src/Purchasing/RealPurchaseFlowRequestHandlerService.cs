/*
 * In RequestPurchase, FindValidSku runs first. A non-cash SKU goes straight to Fulfill with a null
 * receipt. A cash SKU goes to the platform purchase and then HandlePlatformPurchase, which tracks
 * the receipt before Fulfill. RequestFulfillment takes an existing receipt past validation and the
 * platform purchase, straight to Fulfill. Fulfill is the shared last stage: it finalizes settled
 * receipts, signals successful purchases and maps the result. Each branch ends in one onCompletion
 * call.
 */
using System;
using BravoNor.Engine;
using BravoNor.Store;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Runs a purchase through its stages: catalog lookup, SKU validation, the platform purchase
    /// for cash SKUs, then fulfilment. A paid receipt is tracked as unfulfilled until its
    /// fulfilment is settled (granted, already granted, or refused by receipt verification); only
    /// then is it finalized.
    /// </summary>
    public class RealPurchaseFlowRequestHandlerService : PurchaseRequestHandlerService
    {
        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Real)]
        public SkuValidationService SkuValidationService { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Real)]
        public PlatformPurchaseService PlatformPurchaseService { private get; set; }
        [Inject]
        public PurchaseFulfillmentService PurchaseFulfillmentService { private get; set; }
        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }
        [Inject]
        public FinalizeFulfilledPurchaseSignal FinalizeFulfilledPurchaseSignal { private get; set; }
        [Inject]
        public PurchaseMadeSignal PurchaseMadeSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void RequestPurchase(string sku, Action<PurchaseRequestResult> onCompletion)
        {
            Logger.LogDebug(LogChannels.MTX, "[RealPurchaseFlowRequestHandlerService] RequestPurchase " + sku);
            FindValidSku(CatalogService, SkuValidationService, sku, onCompletion, catalogSku =>
            {
                // Non-cash SKUs skip the platform store. With no receipt, nothing is tracked or
                // finalized.
                if (catalogSku.Currency != PriceCurrencyTypes.CASH)
                {
                    Fulfill(catalogSku, null, onCompletion);
                }
                else
                {
                    // The platform is given the platform SKU string, while catalogSku carries the
                    // id used in logs and fulfilment.
                    PlatformPurchaseService.RequestPurchase(sku, (result, receipt) => HandlePlatformPurchase(catalogSku, result, receipt, onCompletion));
                }
            });
        }

        /// <summary>
        /// The stages every purchase flow starts with: the SKU must be in the catalog and pass
        /// validation. A valid SKU goes on to onValid as the catalog holds it; otherwise the request
        /// ends with the validation result.
        /// </summary>
        public static void FindValidSku(CatalogService catalogService, SkuValidationService skuValidationService, string sku,
            Action<PurchaseRequestResult> onCompletion, Action<Sku> onValid)
        {
            catalogService.GetCatalog((success, catalog) =>
            {
                // Here a failed catalog fetch and an absent SKU both end as SkuValidationInvalid.
                Sku catalogSku = success ? catalog.GetSkuFromPlatformIdentifier(sku) : null;
                if (catalogSku == null)
                {
                    onCompletion(PurchaseRequestResult.SkuValidationInvalid);
                    return;
                }
                skuValidationService.ValidateSku(sku, validation =>
                {
                    if (validation != SkuValidationServiceResults.Valid)
                    {
                        // Invalid maps to SkuValidationInvalid. Any other result that is not Valid
                        // maps to SkuValidationError.
                        onCompletion(validation == SkuValidationServiceResults.Invalid ? PurchaseRequestResult.SkuValidationInvalid : PurchaseRequestResult.SkuValidationError);
                        return;
                    }
                    onValid(catalogSku);
                });
            });
        }

        /// <summary>
        /// Fulfils an existing receipt without validating the SKU, charging again, or registering
        /// the receipt with the tracker.
        /// </summary>
        public void RequestFulfillment(PurchaseReceipt unfulfilledPurchaseReceipt, Action<PurchaseRequestResult> onCompletion)
        {
            Logger.LogDebug(LogChannels.MTX, "[RealPurchaseFlowRequestHandlerService] RequestFulfillment " + unfulfilledPurchaseReceipt.TransactionId);
            CatalogService.GetCatalog((success, catalog) =>
            {
                Sku catalogSku = success ? catalog.GetSkuFromPlatformIdentifier(unfulfilledPurchaseReceipt.PlatformSku) : null;
                if (catalogSku == null)
                {
                    // If the catalog loads but lacks the SKU, the result is SkuValidationInvalid.
                    // If the catalog fetch fails, it is FulfillError, which sets catalog outages
                    // apart from bad SKUs.
                    onCompletion(success ? PurchaseRequestResult.SkuValidationInvalid : PurchaseRequestResult.FulfillError);
                    return;
                }
                Fulfill(catalogSku, unfulfilledPurchaseReceipt, onCompletion);
            });
        }

        private void HandlePlatformPurchase(Sku sku, PlatformPurchaseServiceResults result, PurchaseReceipt receipt, Action<PurchaseRequestResult> onCompletion)
        {
            Logger.LogDebug(LogChannels.MTX, "[RealPurchaseFlowRequestHandlerService] Platform purchase of " + sku.Id + ": " + result);
            // A Success with no receipt is treated as Error, so it reports PlatformPurchaseError.
            if (result != PlatformPurchaseServiceResults.Success || receipt == null)
            {
                onCompletion(ToRequestResult(result == PlatformPurchaseServiceResults.Success ? PlatformPurchaseServiceResults.Error : result));
                return;
            }
            // The receipt is registered before fulfilment is requested, so a paid purchase whose
            // fulfilment fails stays tracked.
            UnfulfilledPurchaseTracker.RegisterUnfulfilledPurchaseReceipt(receipt);
            Fulfill(sku, receipt, onCompletion);
        }

        private void Fulfill(Sku sku, PurchaseReceipt receipt, Action<PurchaseRequestResult> onCompletion)
        {
            PurchaseFulfillmentService.RequestFulfillment(sku, receipt, result =>
            {
                Logger.LogDebug(LogChannels.MTX, "[RealPurchaseFlowRequestHandlerService] Fulfilment of " + sku.Id + ": " + result);
                // Only receipts with a settled result are finalized. FulfillError or
                // InsufficientFunds leave the receipt tracked, and null receipts from non-cash
                // SKUs are never finalized.
                if (receipt != null && IsSettled(result))
                {
                    FinalizeFulfilledPurchaseSignal.Dispatch(receipt);
                }
                if (result == PurchaseFulfillmentServiceResults.Success)
                {
                    // Only a fresh grant counts as a purchase made; PurchasingAlreadyGranted does
                    // not dispatch the signal.
                    PurchaseMadeSignal.Dispatch();
                }
                onCompletion(ToRequestResult(result));
            });
        }

        private static bool IsSettled(PurchaseFulfillmentServiceResults result)
        {
            // RvsFail counts as settled, so a receipt refused by verification is finalized and
            // reported as FulfillRvsFailure rather than left tracked.
            return result == PurchaseFulfillmentServiceResults.Success || result == PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted
                || result == PurchaseFulfillmentServiceResults.RvsFail;
        }

        public static PurchaseRequestResult ToRequestResult(PlatformPurchaseServiceResults result)
        {
            switch (result)
            {
                // Any platform result not listed, Error included, becomes PlatformPurchaseError.
                case PlatformPurchaseServiceResults.AskToBuy: return PurchaseRequestResult.PlatformPurchaseDelayedApproval;
                case PlatformPurchaseServiceResults.UserCancel: return PurchaseRequestResult.PlatformPurchaseUserCancel;
                case PlatformPurchaseServiceResults.ErrorNotCharged: return PurchaseRequestResult.PlatformPurchaseErrorNotCharged;
                case PlatformPurchaseServiceResults.ErrorDoNotMessage: return PurchaseRequestResult.PlatformPurchaseErrorNotMessagedByGame;
                case PlatformPurchaseServiceResults.Success: return PurchaseRequestResult.Success;
                default: return PurchaseRequestResult.PlatformPurchaseError;
            }
        }

        public static PurchaseRequestResult ToRequestResult(PurchaseFulfillmentServiceResults result)
        {
            switch (result)
            {
                // Any fulfilment result not listed becomes FulfillError.
                case PurchaseFulfillmentServiceResults.RvsFail: return PurchaseRequestResult.FulfillRvsFailure;
                case PurchaseFulfillmentServiceResults.InsufficientFunds: return PurchaseRequestResult.FulfillInsufficientCurrency;
                case PurchaseFulfillmentServiceResults.PurchasingAlreadyGranted: return PurchaseRequestResult.FulfillAlreadyGranted;
                case PurchaseFulfillmentServiceResults.Success: return PurchaseRequestResult.Success;
                default: return PurchaseRequestResult.FulfillError;
            }
        }
    }
}
