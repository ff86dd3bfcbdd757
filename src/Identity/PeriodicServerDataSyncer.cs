/*
 * Runs one endless coroutine. Each pass asks the sync coordinator for inventory and user syncs at
 * IfNecessary, starts a sync and then waits 60 seconds.
 */
using System.Collections;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Identity
{
    /// <summary>
    /// Once started, syncs the user and the inventory whenever they have local changes, at once
    /// and then every interval.
    /// </summary>
    public class PeriodicServerDataSyncer
    {
        public const float SYNC_INTERVAL_SECONDS = 60f;

        private IEnumerator Routine;

        [Inject] public ISyncCoordinator SyncCoordinator { private get; set; }

        [Inject] public IRoutineRunner RoutineRunner { private get; set; }

        public virtual void StartSyncing()
        {
            // Routine is set once and never cleared, so later calls do nothing and only one loop
            // runs.
            if (Routine == null)
            {
                Routine = SyncPeriodically();
                RoutineRunner.StartCoroutine(Routine);
            }
        }

        private IEnumerator SyncPeriodically()
        {
            while (true)
            {
                // With IfNecessary a sync with nothing to send is skipped, and the coordinator
                // keeps any higher level already requested.
                SyncCoordinator.RequestSyncLevel(SyncDataType.PlayerInventory, SyncLevelRequired.IfNecessary);
                SyncCoordinator.RequestSyncLevel(SyncDataType.User, SyncLevelRequired.IfNecessary);
                SyncCoordinator.SyncData();
                yield return new WaitForSeconds(SYNC_INTERVAL_SECONDS);
            }
        }
    }
}
