/*
 * Starts a purchase for a SKU given by its platform identifier and chooses between the real flow
 * and a cheat flow based on DebugConfig. The command stays retained only while the catalog is
 * fetched and is released in every branch of the callback, without waiting for the purchase
 * itself. If the catalog fetch fails or the identifier matches no SKU, the command ends without
 * dispatching anything.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    public class TryPurchaseCommand : HeroesCommand
    {
        /// <summary>
        /// This is a platform identifier, resolved with GetSkuFromPlatformIdentifier and passed on
        /// unchanged to whichever flow is chosen.
        /// </summary>
        [Inject]
        public string SkuId { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public InitiatePurchaseSignal InitiatePurchaseSignal { private get; set; }
        [Inject]
        public InitiateCheatPurchaseSignal InitiateCheatPurchaseSignal { private get; set; }
        [Inject]
        public ShowCheatPurchaseFlowSelectorSignal ShowCheatPurchaseFlowSelectorSignal { private get; set; }
        [Inject]
        public DebugConfig DebugConfig { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[TryPurchaseCommand] Execute");
            Retain();
            CatalogService.GetCatalog(OnGetCatalogCompletion);
        }

        private void OnGetCatalogCompletion(bool success, Catalog catalog)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, string.Format("[TryPurchaseCommand] OnGetCatalogCompletion success: {0}", success));
            if(!success)
            {
                Release();
                return;
            }

            Sku sku = catalog.GetSkuFromPlatformIdentifier(SkuId);
            if(null == sku)
            {
                Release();
                return;
            }

            if(DebugConfig.UseCheatsPurchaseFlow)
            {
                ChannelLogger.LogDebug(LogChannels.MTX, "[TryPurchaseCommand] OnGetCatalogCompletion using cheats flow");
                CheatPurchaseFlowContext.ConfigureSku(SkuId);
                // Gem and silver SKUs are set to CheatPurchaseFlowResult.Success with 1.0f and
                // start at once; any other currency, such as CASH, opens the cheat flow selector
                // for this SkuId instead.
                if(sku.Currency == PriceCurrencyTypes.GEMS || sku.Currency == PriceCurrencyTypes.SILVER)
                {
                    CheatPurchaseFlowContext.ConfigureFlow(CheatPurchaseFlowResult.Success, 1.0f);
                    InitiateCheatPurchaseSignal.Dispatch();
                }
                else
                {
                    ShowCheatPurchaseFlowSelectorSignal.Dispatch(SkuId);
                }
            }
            else
            {
                ChannelLogger.LogDebug(LogChannels.MTX, "[TryPurchaseCommand] OnGetCatalogCompletion using real flow");
                InitiatePurchaseSignal.Dispatch(SkuId);
            }
            // Both flows reach this point; the dispatched signal carries the rest of the purchase.
            Release();
        }
    }
}
