/*
 * Spends silver by raising SilverSpent on both the full inventory and the pending delta, then
 * writing each straight to its file.
 */
using BravoNor.Application;
using BravoNor.Engine;
using System;

namespace BravoNor.Inventory
{
    public class SpendSilverInLocalPlayerInventoryCommand : HeroesCommand
    {
        /// <summary>
        /// The int dispatched with SpendSilverInLocalPlayerInventorySignal.
        /// </summary>
        [Inject]
        public int AmountToSpend { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("INV", string.Format("Spending {0} silver", AmountToSpend));
            
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            // Checked against the full inventory before anything changes, so an overspend throws
            // with both inventories untouched.
            if (localInventory.GetAvailableSilver() < AmountToSpend)
            {
                throw new InvalidOperationException("Attempting to spend more silver than available");
            }
            
            // Also throws if no delta has been set, still before either inventory is changed.
            var localInventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();

            localInventory.SilverSpent += AmountToSpend;
            localInventoryDelta.SilverSpent += AmountToSpend;
            
            // Both are written here directly; the holder's dirty flag is not set.
            LocalPlayerInventoryPersister.Write(localInventory);
            LocalPlayerInventoryDeltaPersister.Write(localInventoryDelta);
        }
    }
}
