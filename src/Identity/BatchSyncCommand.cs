using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
    /// <summary>
    /// Sends the unsynced local changes to the server as one batch, keeping it in the
    /// sync-in-progress file until the server accepts it, then takes the server's data as the local one.
    /// </summary>
    public abstract class BatchSyncCommand<TBatch> : HeroesCommand where TBatch : SyncBatch, new()
    {
        [Inject] public SyncRequest SyncRequest { private get; set; }
        [Inject] public GuidGenerator GuidGenerator { private get; set; }

        protected abstract AbstractIdentityBasedPersister<TBatch> SyncPersister { get; }

        public override void Execute()
        {
            if (SyncRequest.LevelRequired == SyncLevelRequired.IfNecessary && !SyncPersister.FileExists() && !NeedsSync())
            {
                CommandLogger.LogDebug("PERSISTENCE", "[" + GetType().Name + "] Nothing to sync");
                SyncRequest.OnCompletion(false);
                return;
            }

            Retain();
            DoSync();
        }

        private void DoSync()
        {
            // A leftover sync file is a batch the server never confirmed: it is sent again, with
            // its batch id, before any newer delta.
            bool syncFileAlreadyExisted = SyncPersister.FileExists();
            TBatch batch = SyncPersister.LoadOrCreate();
            if (syncFileAlreadyExisted && batch.BatchIdentifier == null)
            {
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
            }

            if (!syncFileAlreadyExisted)
            {
                batch = TakeChanges();
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
            }

            Send(batch);
        }

        protected void HandleCompletion(bool success, TBatch fromServer)
        {
            if (!success)
            {
                SyncRequest.OnCompletion(false);
                Release();
                return;
            }

            SyncPersister.Delete();
            if (NeedsSync())
            {
                DoSync();
                return;
            }

            TakeServerData(fromServer);
            SyncRequest.OnCompletion(true);
            Release();
        }

        protected abstract bool NeedsSync();

        /// <summary>
        /// The unsynced changes, which the local delta no longer holds.
        /// </summary>
        protected abstract TBatch TakeChanges();

        /// <summary>
        /// Sends the batch; the answer goes to HandleCompletion.
        /// </summary>
        protected abstract void Send(TBatch batch);

        protected abstract void TakeServerData(TBatch fromServer);
    }
}
