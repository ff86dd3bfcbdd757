/*
 * Adds each hero id to both the local inventory's heroes and the delta's heroes. It then writes
 * the delta, marks the inventory dirty and dispatches the modified signal, in the same way as the
 * card command.
 */
using System.Collections.Generic;
using BravoNor.Application;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Adds the heroes to the inventory and to the delta, so the next sync sends them.
    /// </summary>
    public class AddHeroesToLocalPlayerInventoryCommand : HeroesCommand
    {
        [Inject] public List<string> HeroIds { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        [Inject] public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        public override void Execute()
        {
            var localInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var localInventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            // The inventory and the delta get the same ids in the same order within one pass.
            foreach (var heroId in HeroIds)
            {
                PlayerInventoryUtility.AddHeroToInventory(heroId, localInventory.Heroes);
                PlayerInventoryUtility.AddHeroToInventory(heroId, localInventoryDelta.Heroes);
            }

            // The delta is written once after the loop for all the heroes; the inventory is only
            // marked dirty.
            LocalPlayerInventoryDeltaPersister.Write(localInventoryDelta);
            PlayerInventoryHolder.MarkDirty(true);
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
