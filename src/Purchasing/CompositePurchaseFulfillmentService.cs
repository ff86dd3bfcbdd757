/*
 * Routes fulfilment by the SKU's currency. Cash goes to the cash service along with its receipt.
 * Gems go with a request holding the SKU id and the catalog cost. Every other currency goes to the
 * silver service with only the SKU id.
 */
using System;
using BravoNor.Engine.Dtos;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Hands the fulfilment to the service of the SKU's currency.
    /// </summary>
    public class CompositePurchaseFulfillmentService : PurchaseFulfillmentService
    {
        [Inject]
        public PurchaseWithCashFulfillmentService PurchaseWithCashFulfillmentService { private get; set; }
        [Inject]
        public PurchaseWithGemsFulfillmentService PurchaseWithGemsFulfillmentService { private get; set; }
        [Inject]
        public PurchaseWithSilverFulfillmentService PurchaseWithSilverFulfillmentService { private get; set; }

        public void RequestFulfillment(Sku sku, PurchaseReceipt receipt, Action<PurchaseFulfillmentServiceResults> onCompletion)
        {
            switch (sku.Currency)
            {
                case PriceCurrencyTypes.CASH:
                    PurchaseWithCashFulfillmentService.RequestPurchaseWithCashFulfillment(receipt, onCompletion);
                    break;
                case PriceCurrencyTypes.GEMS:
                    // The gem request is built from the catalog SKU; the receipt is not passed on.
                    PurchaseWithGemsFulfillmentService.RequestPurchaseWithGemFulfillment(new CommitGemsPurchaseRequestDto { Sku = sku.Id, GemCost = sku.Cost }, onCompletion);
                    break;
                // Every currency not matched above ends up here, not only silver.
                default:
                    PurchaseWithSilverFulfillmentService.RequestPurchaseWithSilverFulfillment(new CommitPurchaseWithSilverRequest { SkuId = sku.Id }, onCompletion);
                    break;
            }
        }
    }
}
