using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Sends the unsynced inventory delta to the server, keeping it in the sync-in-progress file
    /// until the server accepts it, then takes the server's inventory as the local one and announces it.
    /// </summary>
    public class SyncPlayerInventoryCommand : HeroesCommand
    {
        [Inject] public SyncRequest SyncRequest { private get; set; }
        [Inject] public PlayerInventoryService PlayerInventoryService { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }
        [Inject] public LocalPlayerInventorySyncPersister SyncPersister { private get; set; }
        [Inject] public GuidGenerator GuidGenerator { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void Execute()
        {
            if (SyncRequest.LevelRequired == SyncLevelRequired.IfNecessary && !SyncPersister.FileExists()
                && !PlayerInventoryDeltaHolder.NeedsSync())
            {
                ChannelLogger.LogDebug("PERSISTENCE", "[SyncPlayerInventoryCommand] Nothing to sync");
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
            PlayerInventory batch = SyncPersister.LoadOrCreate();
            if (syncFileAlreadyExisted && batch.BatchIdentifier == null)
            {
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
            }

            if (!syncFileAlreadyExisted)
            {
                batch = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
                batch.BatchIdentifier = GuidGenerator.GenerateGuid();
                SyncPersister.Write(batch);
                PlayerInventoryDeltaHolder.ClearLocalPlayerInventory();
            }

            PlayerInventoryService.SyncInventory(batch, HandleCompletion);
        }

        private void HandleCompletion(bool success, PlayerInventory inventoryFromServer)
        {
            if (!success)
            {
                SyncRequest.OnCompletion(false);
                Release();
                return;
            }

            SyncPersister.Delete();
            if (PlayerInventoryDeltaHolder.NeedsSync())
            {
                DoSync();
                return;
            }

            PlayerInventoryHolder.SetLocalPlayerInventory(inventoryFromServer);
            LocalPlayerInventoryPersister.Write(inventoryFromServer);
            PlayerInventoryHolder.MarkDirty(false);
            PlayerInventoryModifiedSignal.Dispatch();
            SyncRequest.OnCompletion(true);
            Release();
        }
    }
}
