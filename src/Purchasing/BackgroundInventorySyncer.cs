/*
 * Syncs the player's inventory in the background and retries on failure. A request is ignored
 * while another is in flight or while a game is in progress. Otherwise it listens for
 * SyncDataCompleteSignal and asks the sync coordinator to sync inventory. On success, or when it
 * gives up, it clears the in-flight flag and stops listening.
 */
using System.Collections;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Purchasing
{
    public class BackgroundInventorySyncer
    {
        const float DELAY_BETWEEN_ATTEMPTS_IN_SECONDS = 10.0f;
        const int MAX_RETRY_ATTEMPTS = 10;

        [Inject]
        public ISyncCoordinator SyncCoordinator { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public SyncDataCompleteSignal SyncDataCompleteSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        /// <summary>
        /// True from the start of a request until CompleteRequest, including the waits between
        /// retries, so overlapping requests are dropped.
        /// </summary>
        bool RequestInFlight;
        int RetryAttempts;

        public virtual void SyncInBackground()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync requested");
            if (RequestInFlight || GameConfig.IsGameInProgress)
            {
                return;
            }

            RequestInFlight = true;
            // Each new request gets the full retry budget.
            RetryAttempts = 0;
            AddListeners();
            StartSyncRequest();
        }

        void AddListeners()
        {
            SyncDataCompleteSignal.AddListener(HandleSyncComplete);
        }

        void RemoveListeners()
        {
            SyncDataCompleteSignal.RemoveListener(HandleSyncComplete);
        }

        void StartSyncRequest()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - StartSyncRequest()");
            SyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.Always);
            SyncCoordinator.SyncData();
        }

        void HandleSyncComplete(ServerSyncResults results)
        {
            // Any sync completion heard while listening is judged only by its PlayerInventory
            // result.
            if (results.SyncResults[SyncDataType.PlayerInventory] != SyncStatus.Succeeded)
            {
                HandleSyncFailure();
                return;
            }

            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - HandleSyncSuccess()");

            CompleteRequest();
        }

        void HandleSyncFailure()
        {
            ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - HandleSyncFailure()");

            // The limit is checked before the counter is incremented. With a limit of 10, a sync
            // that keeps failing is retried 11 times, 10 seconds apart, before giving up.
            if (RetryAttempts > MAX_RETRY_ATTEMPTS)
            {
                ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - Failed too many times, giving up");
                CompleteRequest();
                return;
            }
            else if (GameConfig.IsGameInProgress)
            {
                ChannelLogger.LogDebug("PERSISTENCE", "Background Inventory Sync - Game is now in progress, giving up");
                CompleteRequest();
                return;
            }

            RetryAttempts++;
            // The listener stays attached during the wait, so the next attempt's result is handled
            // here.
            RoutineRunner.StartCoroutine(WaitThen(DELAY_BETWEEN_ATTEMPTS_IN_SECONDS, StartSyncRequest));
        }

        IEnumerator WaitThen(float time, System.Action then)
        {
            yield return new WaitForSeconds(time);
            then();
        }

        void CompleteRequest()
        {
            RequestInFlight = false;
            RemoveListeners();
        }
    }
}
