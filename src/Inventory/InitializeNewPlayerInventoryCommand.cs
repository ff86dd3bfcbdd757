/*
 * Treats a local inventory with a null or empty card map as a new player and dispatches
 * NewUserSignal, which IdentityBinder maps to the new-user inventory and PvE Elo setup commands.
 */
using BravoNor.Application;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    public class InitializeNewPlayerInventoryCommand:TimedCommand 
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public NewUserSignal NewUserSignal { private get; set; }

        protected override void OnExecute()
        {
            // Throws if no local inventory has been set, so this must run after the inventory is
            // loaded.
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            if (localInventory.Cards == null || localInventory.Cards.Count == 0)
            {
                NewUserSignal.Dispatch();
            }
        }
    }
}
