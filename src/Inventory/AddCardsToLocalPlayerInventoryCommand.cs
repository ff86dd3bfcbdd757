/*
 * Adds each card id's copies to both the local inventory and the local delta. It then writes the
 * delta, marks the inventory dirty and announces the change.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Adds the cards to the inventory and to the delta, so the next sync sends them.
    /// </summary>
    public class AddCardsToLocalPlayerInventoryCommand : HeroesCommand
    {
        [Inject] public Dictionary<int, int> Cards { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void Execute()
        {
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var localInventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            foreach (var card in Cards)
            {
                PlayerInventoryUtility.AddCardToInventory(card.Key, localInventory.Cards, card.Value);
                PlayerInventoryUtility.AddCardToInventory(card.Key, localInventoryDelta.Cards, card.Value);
            }

            // Only the delta is written here; the inventory is marked dirty but not written.
            LocalPlayerInventoryDeltaPersister.Write(localInventoryDelta);
            PlayerInventoryHolder.MarkDirty(true);
            // Listeners are told only after both the inventory and the delta are updated.
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
