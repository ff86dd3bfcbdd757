/*
 * Runs a one-click purchase for a catalog SKU id. It fetches the catalog, resolves the SKU and its
 * identifier for the current purchasing platform, and hands that identifier to
 * HandlePurchaseOrPopGemStoreSignal. Cash SKUs go straight to that step; any other currency first
 * shows a yes/no confirmation dialog. Every exit path ends in Release, which pairs with the Retain
 * in Execute and keeps the command alive across the catalog fetch, the dialog and the purchase.
 */
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.signal.impl;
using ValidationAndParsing;
using BravoNor.LocalDataStore;
using BravoNor.Engine;
using BravoNor.PackOpening;
using BravoNor.Engine.Data;

namespace BravoNor.Purchasing
{
    public class OneClickPurchaseFlowStartedSignal : Signal {}
    public class OneClickPurchaseFlowFinishedSignal : Signal {}

    public class StartOneClickPurchaseCommand : HeroesCommand
    {
        /// <summary>
        /// This is a catalog SKU id, looked up with GetSku; the platform identifier is derived from
        /// it later.
        /// </summary>
        [Inject]
        public string SkuId { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject]
        public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }
        [Inject]
        public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }
        [Inject]
        public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }
        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }
        [Inject]
        public OneClickPurchaseFlowStartedSignal OneClickPurchaseFlowStartedSignal { private get; set; }
        [Inject]
        public OneClickPurchaseFlowFinishedSignal OneClickPurchaseFlowFinishedSignal { private get; set; }
        [Inject]
        public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        /// <summary>
        /// Set in OnGetCatalogCompletion and read by HandleStartPurchaseFlow, which may run later
        /// from the dialog's yes button.
        /// </summary>
        private string PlatformIdentifier;

        public override void Execute()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, string.Format("[StartOneClickPurchaseCommand] Execute for SkuId:{0}", SkuId));
            // The entry source is recorded before the catalog fetch, so it is set even when the
            // flow ends early.
            LocalDataProvider.GetLocalData().StoreEntrySource =
                "Draper";
            OneClickPurchaseFlowStartedSignal.Dispatch();
            // Retain must come before GetCatalog, because the callback can call Release.
            Retain();
            CatalogService.GetCatalog(OnGetCatalogCompletion);
        }

        private void OnGetCatalogCompletion(bool success, Catalog catalog)
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] OnGetCatalogCompletion success: " + success);
            // Each failed lookup (catalog, SKU, platform identifier) ends the flow without a
            // purchase: the finished signal is dispatched and the command is released.
            if(!success)
            {
                HandleCompletionWithoutPurchase();
                return;
            }

            Sku sku = catalog.GetSku(SkuId);
            if(null == sku)
            {
                ChannelLogger.LogError(LogChannels.MTX, string.Format("[StartOneClickPurchaseCommand] unable to get SkuID:{0} from catalog.", SkuId));
                HandleCompletionWithoutPurchase();
                return;
            }

            PlatformIdentifier = sku.GetSkuIdForPlatform(PurchasingPlatformProvider.GetPurchasingPlatform());
            // Both null and empty count as the SKU having no identifier on this platform.
            if(string.IsNullOrEmpty(PlatformIdentifier))
            {
                ChannelLogger.LogError(LogChannels.MTX, string.Format("[StartOneClickPurchaseCommand] unable to get platform identifier for:{0} from sku.", SkuId));
                HandleCompletionWithoutPurchase();
                return;
            }

            // Only CASH skips confirmation; a GEMS SKU, for example, waits here until the player
            // taps yes or no.
            if(sku.Currency != PriceCurrencyTypes.CASH)
            {
                ShowConfirmationDialog();
                return;
            }

            HandleStartPurchaseFlow();
        }

        private void ShowConfirmationDialog()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] ShowConfirmationDialog start");
            BravoNor.Common.GenericYesNoMessageBoxParameters parameters = new BravoNor.Common.GenericYesNoMessageBoxParameters ();
            parameters.MessageText = "PURCHASE_WITH_GEMS_MSG";
            parameters.YesButtonText = "PURCHASE_WITH_GEMS_CONFIRM_BTN";
            parameters.NoButtonText = "PURCHASE_WITH_GEMS_CANCEL_BTN";
            // Yes continues with the stored PlatformIdentifier and no ends the flow, so the
            // command stays retained until one of them is tapped.
            parameters.OnYesButtonTapped = HandleStartPurchaseFlow;
            parameters.OnNoButtonTapped = HandlePurchaseRequestCancelled;
            ShowGenericYesNoMessageBoxSignal.Dispatch(parameters);
        }

        private void HandlePurchaseRequestCancelled()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] Cancelled");
            HandleCompletionWithoutPurchase();
        }

        private void HandleStartPurchaseFlow()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] HandleStartPurchaseFlow");
            // The signal takes a single completion callback, so this command does not see the
            // purchase outcome and checks for unopened packs instead.
            HandlePurchaseOrPopGemStoreSignal.Dispatch(PlatformIdentifier , HandleCompletionWithPossiblePurchase);
        }

        private void HandleCompletionWithPossiblePurchase()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] HandleCompletionWithPossiblePurchase");
            // When packs are waiting, the pack-opening scene starts and the finished signal is not
            // dispatched from here.
            if(UnopenedPacksService.HasPacksToOpen())
            {
                InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch();
            }
            else
            {
                OneClickPurchaseFlowFinishedSignal.Dispatch();
            }
            Release();
        }

        private void HandleCompletionWithoutPurchase()
        {
            ChannelLogger.LogDebug(LogChannels.MTX, "[StartOneClickPurchaseCommand] HandleCompletionWithoutPurchase");
            OneClickPurchaseFlowFinishedSignal.Dispatch();
            Release();
        }
    }
}
