/*
 * Supplies the inventory-specific steps of BatchSyncCommand: the delta holder decides whether a
 * sync is needed, the delta is the batch, PlayerInventoryService sends it, and the server's answer
 * becomes the local inventory. The sync persister keeps the batch apart from the file of the full
 * inventory.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Sends the unsynced inventory delta to the server, keeping it in the sync-in-progress file
    /// until the server accepts it, then takes the server's inventory as the local one and announces it.
    /// </summary>
    public class SyncPlayerInventoryCommand : BatchSyncCommand<PlayerInventory>
    {
        [Inject] public PlayerInventoryService PlayerInventoryService { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }
        [Inject] public LocalPlayerInventorySyncPersister LocalPlayerInventorySyncPersister { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        protected override AbstractIdentityBasedPersister<PlayerInventory> SyncPersister
        {
            get { return LocalPlayerInventorySyncPersister; }
        }

        protected override bool NeedsSync()
        {
            return PlayerInventoryDeltaHolder.NeedsSync();
        }

        protected override PlayerInventory TakeChanges()
        {
            // The batch is taken and the holder cleared together, so edits made while the send is
            // under way go into the next batch and not this one.
            PlayerInventory batch = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            PlayerInventoryDeltaHolder.ClearLocalPlayerInventory();
            return batch;
        }

        protected override void Send(PlayerInventory batch)
        {
            // HandleCompletion, inherited from the base class, receives the service's answer.
            PlayerInventoryService.SyncInventory(batch, HandleCompletion);
        }

        protected override void TakeServerData(PlayerInventory inventoryFromServer)
        {
            // The server's inventory replaces the local one in memory and on disk.
            // MarkDirty(false) then clears the flag that local edits such as adding silver set,
            // and listeners are told of the new state.
            PlayerInventoryHolder.SetLocalPlayerInventory(inventoryFromServer);
            LocalPlayerInventoryPersister.Write(inventoryFromServer);
            PlayerInventoryHolder.MarkDirty(false);
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
