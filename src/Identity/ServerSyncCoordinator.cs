using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
    /// <summary>
    /// Gathers the data types to sync at the highest level asked for each, and runs them one at a
    /// time through the ServerSyncSet. A SyncData call during a sync runs once that sync is done,
    /// and the completion of both is dispatched after it.
    /// After a sync whose required request failed, the next SyncData retries the failed requests.
    /// The online-required message is shown when syncs start failing and taken down when one succeeds again.
    /// </summary>
    public class ServerSyncCoordinator : ISyncCoordinator
    {
        private readonly SortedDictionary<SyncDataType, SyncLevelRequired> RequestedLevels = new SortedDictionary<SyncDataType, SyncLevelRequired>();
        private bool SyncInProgress;
        private bool SyncRequestedDuringSync;
        private bool NeedsRetry;
        private readonly List<SyncDataType> KeptForRetry = new List<SyncDataType>();
        private ServerSyncResults HeldResults;

        [Inject] public ServerSyncSet ServerSyncSet { private get; set; }

        [Inject] public SyncDataCompleteSignal SyncDataCompleteSignal { private get; set; }

        [Inject] public OnlineRequiredForServerSyncSignal OnlineRequiredForServerSyncSignal { private get; set; }

        [Inject] public ShowOnlineRequiredForServerSyncMessageSignal ShowOnlineRequiredForServerSyncMessageSignal { private get; set; }

        [Inject] public HideOnlineRequiredForServerSyncMessageSignal HideOnlineRequiredForServerSyncMessageSignal { private get; set; }

        [PostConstruct]
        public void Init()
        {
            ServerSyncSet.SetFinishedWithNeedsRetryFlagAndResultsSignal.AddListener(HandleSyncSetFinished);
        }

        public void RequestSyncLevel(SyncDataType syncDataType, SyncLevelRequired syncLevelRequired)
        {
            SyncLevelRequired requested;
            if (!RequestedLevels.TryGetValue(syncDataType, out requested) || syncLevelRequired > requested)
            {
                RequestedLevels[syncDataType] = syncLevelRequired;
            }
        }

        public void SyncData()
        {
            if (SyncInProgress)
            {
                SyncRequestedDuringSync = true;
                return;
            }

            SyncInProgress = true;
            var requests = new List<KeyValuePair<SyncDataType, SyncLevelRequired>>(RequestedLevels);
            RequestedLevels.Clear();
            foreach (var request in requests)
            {
                // A type still held from the failed sync is retried there rather than added twice.
                if (!NeedsRetry || !KeptForRetry.Contains(request.Key))
                {
                    ServerSyncSet.AddRequest(request.Key, request.Value, true);
                }
            }

            if (NeedsRetry)
            {
                ServerSyncSet.RetrySync();
            }
            else
            {
                ServerSyncSet.Sync();
            }
        }

        private void HandleSyncSetFinished(bool needsRetry, ServerSyncResults results)
        {
            bool wasFailing = NeedsRetry;
            SyncInProgress = false;
            NeedsRetry = needsRetry;
            KeptForRetry.Clear();
            KeptForRetry.AddRange(results.SyncResults.Keys);
            if (needsRetry)
            {
                OnlineRequiredForServerSyncSignal.Dispatch();
                if (!wasFailing)
                {
                    ShowOnlineRequiredForServerSyncMessageSignal.Dispatch();
                }
            }
            else if (wasFailing)
            {
                HideOnlineRequiredForServerSyncMessageSignal.Dispatch();
            }

            if (HeldResults != null)
            {
                foreach (var held in HeldResults.SyncResults)
                {
                    if (!results.SyncResults.ContainsKey(held.Key))
                    {
                        results.SyncResults[held.Key] = held.Value;
                    }
                }
                HeldResults = null;
            }

            if (SyncRequestedDuringSync)
            {
                // The callers waiting on this sync may have asked for the one that follows, so
                // they hear of both once it is done.
                SyncRequestedDuringSync = false;
                HeldResults = results;
                SyncData();
                return;
            }

            SyncDataCompleteSignal.Dispatch(results);
        }
    }
}
