using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Loads the saved inventory and its unsynced delta into their holders; LoadOrCreate gives an
    /// empty inventory when none is stored.
    /// </summary>
    public class LoadLocalPlayerInventoryCommand : HeroesCommand
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        public override void Execute()
        {
            PlayerInventoryHolder.SetLocalPlayerInventory(LocalPlayerInventoryPersister.LoadOrCreate());
            PlayerInventoryDeltaHolder.SetLocalPlayerInventory(LocalPlayerInventoryDeltaPersister.LoadOrCreate());
        }
    }
}
