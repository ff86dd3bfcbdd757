/*
 * Supplies the file name for the pending inventory delta. PlayerInventoryDeltaHolderImpl writes it
 * on clear, and SpendSilverInLocalPlayerInventoryCommand writes it too.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventoryDeltaPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventoryDelta";
        }
    }
}
