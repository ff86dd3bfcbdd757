/*
 * The command checks a SKU against the catalog and the player's gems, then either shows the gem
 * store or makes the purchase, and stays retained through every asynchronous wait. Execute records
 * the top screen and asks for the catalog. HandleCatalog picks one of three paths: an unknown SKU,
 * a gem store, or a purchase request. Purchase results go to HandlePurchaseRequestCompleted, which
 * ends the command after a sync, after a dismissed message, or at once. The gem store path ends
 * through FinishAfterGemStore. PurchaseOverlay is the only state these callbacks share.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Identity;
using BravoNor.Inventory;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Buys a SKU, named by its platform id, or opens the out-of-currency gem store when a gem
    /// SKU costs more gems than the player holds. It lasts until the purchase is over: after a
    /// purchase the inventory is synced, a failure the player should know of is shown until
    /// dismissed, and a gem store stays open until the purchase overlay below it is on top again.
    /// </summary>
    public class HandlePurchaseOrPopGemStoreCommand : HeroesCommand
    {
        [Inject]
        public string PlatformSku { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public ShowGemStoreSignal ShowGemStoreSignal { private get; set; }
        [Inject]
        public HandlePurchaseRequestSignal HandlePurchaseRequestSignal { private get; set; }
        [Inject]
        public PurchaseRequestCompletedSignal PurchaseRequestCompletedSignal { private get; set; }
        [Inject]
        public SyncAfterPurchaseSignal SyncAfterPurchaseSignal { private get; set; }
        [Inject]
        public SyncDataCompleteSignal SyncDataCompleteSignal { private get; set; }
        [Inject]
        public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// The top screen when the command started. HandleTransitionComplete compares against it to
        /// tell when the screen under the gem store is on top again.
        /// </summary>
        private ScreenRequest PurchaseOverlay;

        public override void Execute()
        {
            Logger.LogDebug(LogChannels.MTX, "[HandlePurchaseOrPopGemStoreCommand] " + PlatformSku);
            // This is read before anything opens, so it names the screen that a gem store will
            // cover.
            PurchaseOverlay = ScreenLoader.GetTopScreen();
            // Retain keeps the command alive across the catalog and purchase callbacks. Each later
            // path ends in a Release.
            Retain();
            CatalogService.GetCatalog(HandleCatalog);
        }

        private void HandleCatalog(bool success, Catalog catalog)
        {
            // A failed catalog fetch and an unknown SKU both end as SkuValidationInvalid. That
            // result falls to GetMessage's default, so the player sees PURCHASE_ERROR.
            Sku sku = success ? catalog.GetSkuFromPlatformIdentifier(PlatformSku) : null;
            if (sku == null)
            {
                Logger.LogError(LogChannels.MTX, "[HandlePurchaseOrPopGemStoreCommand] No SKU " + PlatformSku + " in the catalog");
                HandlePurchaseRequestCompleted(PurchaseRequestResult.SkuValidationInvalid);
                return;
            }
            // Only gem SKUs are checked. At a cost of 500 gems with 300 held, the gem store opens.
            // With exactly 500 held, the purchase goes ahead, because the comparison is strict.
            if (sku.Currency == PriceCurrencyTypes.GEMS && PlayerInventoryHolder.GetLocalPlayerInventory().GetTotalGems() < sku.Cost)
            {
                // The listener is added before the store is shown, so no transition is missed.
                // Transitions while the gem store is on top fail the screen check and are ignored.
                ScreenLoader.OnTransitionCompleteSignal.AddListener(HandleTransitionComplete);
                // No purchase is made on this path. The store's own callback or the overlay's
                // return to the top ends the command.
                ShowGemStoreSignal.Dispatch(sku, FinishAfterGemStore);
                return;
            }
            // Cash SKUs, and gem SKUs the player can afford, are requested here. The result comes
            // back to HandlePurchaseRequestCompleted.
            HandlePurchaseRequestSignal.Dispatch(PlatformSku, HandlePurchaseRequestCompleted);
        }

        private void HandlePurchaseRequestCompleted(PurchaseRequestResult result)
        {
            Logger.LogDebug(LogChannels.MTX, "[HandlePurchaseOrPopGemStoreCommand] " + PlatformSku + ": " + result);
            // PurchaseRequestCompletedSignal is dispatched for every result, before any sync or
            // message.
            PurchaseRequestCompletedSignal.Dispatch(PlatformSku, result);
            // Success and FulfillAlreadyGranted both lead to an inventory sync. The command is
            // released only when SyncDataCompleteSignal fires.
            if (result == PurchaseRequestResult.Success || result == PurchaseRequestResult.FulfillAlreadyGranted)
            {
                // AddOnce is registered before the sync is dispatched, so a sync that completes
                // during Dispatch still releases the command.
                SyncDataCompleteSignal.AddOnce(results => Release());
                SyncAfterPurchaseSignal.Dispatch();
                return;
            }
            string message = GetMessage(result);
            if (message == null)
            {
                Release();
                return;
            }
            // Every failure message uses the same AutomationId. The dismiss callback is what
            // releases the command.
            ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
            {
                AutomationId = "PurchaseFailed",
                MessageText = message,
                OnDialogDismissed = Release
            });
        }

        /// <summary>
        /// A purchase the player cancelled, or one the platform already told them about, needs
        /// no message.
        /// </summary>
        private static string GetMessage(PurchaseRequestResult result)
        {
            // For example, PlatformPurchaseErrorNotCharged yields PURCHASE_ERROR_NOT_CHARGED. Any
            // result not listed here, such as SkuValidationError or FulfillError, yields
            // PURCHASE_ERROR.
            switch (result)
            {
                case PurchaseRequestResult.PlatformPurchaseUserCancel:
                case PurchaseRequestResult.PlatformPurchaseErrorNotMessagedByGame:
                    return null;
                case PurchaseRequestResult.PlatformPurchaseErrorNotCharged:
                    return "PURCHASE_ERROR_NOT_CHARGED";
                case PurchaseRequestResult.PlatformPurchaseDelayedApproval:
                    return "PURCHASE_PENDING_APPROVAL";
                case PurchaseRequestResult.FulfillInsufficientCurrency:
                    return "PURCHASE_ERROR_INSUFFICIENT_CURRENCY";
                default:
                    return "PURCHASE_ERROR";
            }
        }

        private void HandleTransitionComplete()
        {
            // This runs after every screen transition while it is subscribed. It acts only when
            // the screen captured in Execute is on top again.
            if (ScreenLoader.GetTopScreen() == PurchaseOverlay)
            {
                FinishAfterGemStore();
            }
        }

        private void FinishAfterGemStore()
        {
            // The listener is removed before Release, so later transitions no longer reach this
            // command.
            ScreenLoader.OnTransitionCompleteSignal.RemoveListener(HandleTransitionComplete);
            Release();
        }
    }
}
