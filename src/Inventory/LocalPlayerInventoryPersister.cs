/*
 * Supplies the file name for the full local inventory, written by SaveLocalPlayerInventoryCommand
 * and SpendSilverInLocalPlayerInventoryCommand.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventoryPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventory";
        }
    }
}
