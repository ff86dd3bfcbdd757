/*
 * Writes the in-memory inventory to its file only when the holder has one marked dirty, then
 * clears the flag.
 */
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class SaveLocalPlayerInventoryCommand : HeroesCommand
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public LocalPlayerInventoryPersister PlayerInventoryPersister { private get; set; }

        public override void Execute()
        {
            if (!PlayerInventoryHolder.HasLocalPlayerInventory() || !PlayerInventoryHolder.IsDirty())
            {
                return;
            }

            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            PlayerInventoryPersister.Write(playerInventory);

            // Cleared only after Write returns, so if Write throws, the inventory stays dirty for
            // the next save.
            PlayerInventoryHolder.MarkDirty(false);
        }

    }
}
