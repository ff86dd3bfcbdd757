/*
 * Replaces whatever the holder had with a new, empty PlayerInventory; the delta holder, the dirty
 * flag and stored files are left untouched.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class InitializeFakePlayerInventoryCommand : strange.extensions.command.impl.Command
    {
        [Inject] public PlayerInventoryHolder InventoryHolder { set; private get; }

        public override void Execute()
        {
            InventoryHolder.SetLocalPlayerInventory(new PlayerInventory());
        }
    }
}
