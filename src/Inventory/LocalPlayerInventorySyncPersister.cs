/*
 * Supplies the file name for a third stored PlayerInventory, kept apart from the full inventory
 * and the delta only by that name.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventorySyncPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventorySyncInProgress";
        }
    }
}
