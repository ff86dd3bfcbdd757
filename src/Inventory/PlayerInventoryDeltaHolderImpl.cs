/*
 * Holds the inventory changes not yet synced, reusing the holder's storage. Clearing also writes
 * the now-empty delta, and NeedsSync reports whether anything is pending.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class PlayerInventoryDeltaHolderImpl : PlayerInventoryHolderImpl, PlayerInventoryDeltaHolder
    {
        [Inject] public LocalPlayerInventoryDeltaPersister DeltaPersister { private get; set; }

        public override void ClearLocalPlayerInventory()
        {
            base.ClearLocalPlayerInventory();
            DeltaPersister.Write(GetLocalPlayerInventory());
        }

        public virtual bool NeedsSync()
        {
            if (!HasLocalPlayerInventory())
            {
                return false;
            }

            PlayerInventory delta = GetLocalPlayerInventory();

            // Any card or hero entry, or nonzero silver acquired or spent, counts as pending; a
            // delta that was never set needs no sync.
            return delta.Cards.Count > 0 || delta.Heroes.Count > 0 || delta.SilverAcquired != 0 || delta.SilverSpent != 0;
        }
    }
}
