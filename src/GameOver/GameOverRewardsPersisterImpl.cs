/*
 * Persist passes the request's rewards to PersistRewards. PersistRewards handles silver, gems and
 * packs independently, each only when Rewards reports that it has some. Silver goes out as a
 * signal, gems are added to both the live inventory and the pending delta, and packs go to the
 * unopened packs service. A reward with none of these changes nothing.
 */
using BravoNor.Inventory;
using BravoNor.Purchasing;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Gives rewards to the local inventory: silver and earned gems, counted in the delta the next
    /// sync sends, and packs to open. A single card is given when its reward screen is collected.
    /// </summary>
    public class GameOverRewardsPersisterImpl : GameOverRewardsPersister
    {
        [Inject]
        public AddSilverToLocalPlayerInventorySignal AddSilverToLocalPlayerInventorySignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }

        public void Persist(GameOverCoordinationRequest request)
        {
            PersistRewards(request.GameRewards);
        }

        public void PersistRewards(Rewards rewards)
        {
            if (rewards.HasSilver())
            {
                AddSilverToLocalPlayerInventorySignal.Dispatch(rewards.Silver);
            }
            if (rewards.HasGems())
            {
                // The same gem amount is added to both the live inventory and the delta. For
                // example, 5 gems earned raises both GemsEarned counters by 5.
                var delta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
                PlayerInventoryHolder.GetLocalPlayerInventory().GemsEarned += rewards.Gems;
                delta.GemsEarned += rewards.Gems;
                // The delta is written after it is updated, so the stored copy includes the new
                // gems.
                LocalPlayerInventoryDeltaPersister.Write(delta);
                // Marking the inventory dirty and dispatching the modified signal come last, after
                // both copies hold the new total.
                PlayerInventoryHolder.MarkDirty(true);
                PlayerInventoryModifiedSignal.Dispatch();
            }
            if (rewards.HasPacks())
            {
                UnopenedPacksService.AddLocalUnopenedPacks(rewards.Packs);
            }
        }
    }
}
