/*
 * Raises silver by the injected Amount in both the live inventory and the unsynced delta, writes
 * the delta to storage, flags the inventory dirty and announces the change.
 */
using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Adds the acquired silver to the inventory and to the delta, so the next sync sends it.
    /// </summary>
    public class AddSilverToLocalPlayerInventoryCommand : HeroesCommand
    {
        /// <summary>
        /// Amount is not range-checked, so a negative value lowers both totals.
        /// </summary>
        [Inject] public int Amount { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void Execute()
        {
            var localInventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            PlayerInventoryHolder.GetLocalPlayerInventory().SilverAcquired += Amount;
            localInventoryDelta.SilverAcquired += Amount;

            // The delta is written at once, so the added silver is kept on disk until a sync takes
            // it.
            LocalPlayerInventoryDeltaPersister.Write(localInventoryDelta);
            // The dirty flag stays set until a sync applies the server's inventory through
            // MarkDirty(false).
            PlayerInventoryHolder.MarkDirty(true);
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
