/*
 * Runs a debug purchase. The SKU is looked up and validated through the real flow's helper.
 * Non-cash SKUs then go straight to fake fulfilment, while cash SKUs first pass through the cheat
 * platform store. Fake fulfilment waits the context's delay and takes the result the context
 * chooses. It dispatches FinalizeFulfilledPurchaseSignal only when it has a receipt and the result
 * is not Error. Each outcome is reported through the real flow's ToRequestResult mapping.
 */
using System;
using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Store;
using UnityEngine;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Debug purchase flow: the same stages as the real flow, but validation, the platform
    /// purchase and fulfilment all answer what the cheat context asks for, and nothing is
    /// granted.
    /// </summary>
    public class CheatPurchaseFlowPurchaseRequestHandlerService : PurchaseRequestHandlerService
    {
        [Inject]
        public CatalogService CatalogService { private get; set; }
        /// <summary>
        /// The keyed injections select the cheat bindings of the validation and platform services.
        /// </summary>
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public SkuValidationService SkuValidationService { private get; set; }
        [Inject(StoreBinder.PurchaseFlow.Cheat)]
        public PlatformPurchaseService PlatformPurchaseService { private get; set; }
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public FinalizeFulfilledPurchaseSignal FinalizeFulfilledPurchaseSignal { private get; set; }
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void RequestPurchase(string sku, Action<PurchaseRequestResult> onCompletion)
        {
            Logger.LogDebug(LogChannels.MTX, "[CheatPurchaseFlowPurchaseRequestHandlerService] RequestPurchase " + sku);
            RealPurchaseFlowRequestHandlerService.FindValidSku(CatalogService, SkuValidationService, sku, onCompletion, catalogSku =>
            {
                // Gem and silver SKUs get no store receipt, so their fake fulfilment runs with
                // null and never dispatches the finalize signal.
                if (catalogSku.Currency != PriceCurrencyTypes.CASH)
                {
                    RoutineRunner.StartCoroutine(FakeFulfillment(null, onCompletion));
                }
                else
                {
                    PlatformPurchaseService.RequestPurchase(sku, (result, receipt) =>
                    {
                        // Any store outcome other than Success, AskToBuy included, ends the flow
                        // here with the mapped result and no fulfilment step.
                        if (result != PlatformPurchaseServiceResults.Success)
                        {
                            onCompletion(RealPurchaseFlowRequestHandlerService.ToRequestResult(result));
                            return;
                        }
                        RoutineRunner.StartCoroutine(FakeFulfillment(receipt, onCompletion));
                    });
                }
            });
        }

        public void RequestFulfillment(PurchaseReceipt unfulfilledPurchaseReceipt, Action<PurchaseRequestResult> onCompletion)
        {
            // Takes a receipt that already exists and goes straight to fake fulfilment, skipping
            // SKU validation and the store.
            RoutineRunner.StartCoroutine(FakeFulfillment(unfulfilledPurchaseReceipt, onCompletion));
        }

        private IEnumerator FakeFulfillment(PurchaseReceipt receipt, Action<PurchaseRequestResult> onCompletion)
        {
            yield return new WaitForSeconds(CheatPurchaseFlowContext.GetServiceDelayInSeconds());
            PurchaseFulfillmentServiceResults result = CheatPurchaseFlowContext.GetPurchaseFulfillmentServiceResults();
            // Both checks must pass. A cash receipt with any result other than Error is finalized,
            // but with Error it is not. A null receipt is never finalized, whatever the result.
            if (receipt != null && result != PurchaseFulfillmentServiceResults.Error)
            {
                FinalizeFulfilledPurchaseSignal.Dispatch(receipt);
            }
            onCompletion(RealPurchaseFlowRequestHandlerService.ToRequestResult(result));
        }
    }
}
