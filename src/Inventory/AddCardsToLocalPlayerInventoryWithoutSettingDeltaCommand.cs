/*
 * Adds each card id's change to the local inventory only, marks it dirty and dispatches the
 * modified signal. The delta is left untouched, so the next sync does not send this change again.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Applies a change the server already holds to the local inventory only.
    /// </summary>
    public class AddCardsToLocalPlayerInventoryWithoutSettingDeltaCommand : HeroesCommand
    {
        [Inject] public Dictionary<int, int> Cards { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void Execute()
        {
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            foreach (var card in Cards)
            {
                PlayerInventoryUtility.AddCardToInventory(card.Key, localInventory.Cards, card.Value);
            }

            // The inventory is marked dirty but not written here.
            PlayerInventoryHolder.MarkDirty(true);
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
