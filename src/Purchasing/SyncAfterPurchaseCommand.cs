/*
 * Forces a player inventory sync after a purchase, behind a screen-blocking spinner. Execute
 * retains the command, shows the spinner, subscribes to SyncDataCompleteSignal, then requests an
 * always-required inventory sync and starts it. If the inventory status is Succeeded, the spinner
 * is hidden and the command released. On any other status an error dialog is shown; only its
 * dismissal hides the spinner, starts a background inventory sync and releases the command.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using ValidationAndParsing;
using BravoNor.NetworkRequest;
using BravoNor.Identity;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class SyncAfterPurchaseSignal : Signal {}

    public class SyncAfterPurchaseCommand : HeroesCommand
    {
        const string NEED_INTERNET_TO_SYNC_LOC_KEY = "PURCHASE_ERROR_OFFLINE_BEFORE_SYNC";

        [Inject]
        public ISyncCoordinator ServerSyncCoordinator { private get; set; }
        [Inject]
        public SyncDataCompleteSignal SyncDataCompleteSignal { private get; set; }
        [Inject]
        public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }
        [Inject]
        public BackgroundInventorySyncer BackgroundInventorySyncer { private get; set; }
        [Inject]
        public ShowScreenBlockingNetworkRequestSpinnerSignal ShowNetworkRequestSpinnerSignal { private get; set; }
        [Inject]
        public HideScreenBlockingNetworkRequestSpinnerSignal HideNetworkRequestSpinnerSignal { private get; set; }

        public override void Execute()
        {
            Retain();
            ShowNetworkRequestSpinnerSignal.Dispatch();
            // The listener is added before SyncData so that a completion dispatched during that
            // call is not missed.
            AddListeners();
            ServerSyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.Always);
            ServerSyncCoordinator.SyncData();
        }

        private void AddListeners()
        {
            SyncDataCompleteSignal.AddListener(HandleComplete);
        }

        private void RemoveListeners()
        {
            SyncDataCompleteSignal.RemoveListener(HandleComplete);
        }

        private void HandleComplete(ServerSyncResults results)
        {
            // Only the PlayerInventory entry is checked; other data types in the results do not
            // affect the outcome.
            if (results.SyncResults[SyncDataType.PlayerInventory] != SyncStatus.Succeeded)
            {
                HandleFailed();
                return;
            }
            HideNetworkRequestSpinnerSignal.Dispatch();
            RemoveListeners();
            Release();
        }

        private void HandleFailed()
        {
            // The listener is removed before the dialog opens, so a later sync completion cannot
            // rerun this handler while the dialog is up.
            RemoveListeners();
            ShowGenericErrorMessageBoxSignal.Dispatch(new GenericErrorMessageBoxParameters
            {
                AutomationId = "WentOfflineBeforeSyncingInventory",
                MessageText = NEED_INTERNET_TO_SYNC_LOC_KEY,
                OnDialogDismissed = HandleDialogDismissed
            });
        }

        private void HandleDialogDismissed()
        {
            HideNetworkRequestSpinnerSignal.Dispatch();
            BackgroundInventorySyncer.SyncInBackground();
            Release();
        }
    }
}
