/*
 * Starts the app as a new player and checks the seeded heroes, cards, seen heroes and PvE tag. It
 * then dispatches the silver and card signals and follows each change into the live inventory, the
 * local persister and, after a sync, the server's copy. Last, a pack placed on both sides is
 * marked opened and watched disappear from both.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Game.Tests.Collection
{
    // The inventory jobs from the app's start. Nothing in the app dispatches the silver, card and pack signals
    // here (their screens are not in this client), so each is dispatched from the app's own bindings.
    [Collection("Engine")]
    public class InventoryJobTests
    {
        [Fact]
        public void ANewPlayerIsSeededAndTheInventoryChangesAreSavedSyncedAndMarkedOpened()
        {
            using (AppHost app = new AppHost())
            {
                // The inventory is read only once a screen is on top, after startup has seeded it.
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen() != null));
                PlayerInventory inventory = app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(new[] { "CptBrainz", "Penelopea" }, new SortedSet<string>(inventory.Heroes.Keys));
                Assert.Equal(4, inventory.Cards[1]);        // Sunflower: Penelopea's basic Solar card
                Assert.Equal(4, inventory.Cards[30]);       // Basic Zombie: Captain Brainz's basic Hearty card
                Assert.False(inventory.Cards.ContainsKey(10));  // Peashooter is MegaGro, neither hero's class
                Assert.Contains("Penelopea", app.Get<LocalDataProvider>().GetLocalData().SeenHeroes);
                Assert.Equal(1000, app.Get<UserService>().GetTagValue(UserTag.EloPve));

                app.Get<AddSilverToLocalPlayerInventorySignal>().Dispatch(150);
                app.Get<SpendSilverInLocalPlayerInventorySignal>().Dispatch(100);
                app.Get<AddCardsToLocalPlayerInventorySignal>().Dispatch(new Dictionary<int, int> { { 10, 2 } });
                // 150 added minus 100 spent leaves 50, so spending 51 throws and the balance stays
                // at 50.
                Assert.Throws<InvalidOperationException>(() => app.Get<SpendSilverInLocalPlayerInventorySignal>().Dispatch(51));
                Assert.Equal(50, inventory.GetAvailableSilver());
                // Reloading from the persister shows each change was already saved locally before
                // any sync.
                PlayerInventory saved = app.Get<LocalPlayerInventoryPersister>().LoadOrCreate();
                Assert.Equal((2, 50), (saved.Cards[10], saved.GetAvailableSilver()));

                // NeedsSync turning false shows the sync drained the pending deltas. The server
                // keeps silverAcquired 150 and silverSpent 100 as separate totals rather than the
                // net 50.
                Assert.True(app.Sync<SyncPlayerInventorySignal>());
                Assert.False(app.Get<PlayerInventoryDeltaHolder>().NeedsSync());
                JObject server = app.Server.Player.Inventory;
                Assert.Equal((2, 4, 150, 100), ((int)server["cards"]["10"], (int)server["cards"]["1"], (int)server["silverAcquired"], (int)server["silverSpent"]));

                // The pack is put into both the local list and the server's unopenedPacks array,
                // so marking it opened can be seen to empty both.
                var pack = new UnopenedBoosterPack { PackTypeId = "SilverPack" };
                app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().UnopenedBoosterPacks.Add(pack);
                ((JArray)server["unopenedPacks"]).Add(JObject.FromObject(pack));
                app.Get<MarkAllUnopenedPacksAsOpenedSignal>().Dispatch();
                // The server change can land frames later, so the test waits for the array to
                // empty.
                Assert.True(app.RunUntil(() => ((JArray)server["unopenedPacks"]).Count == 0));
                Assert.Empty(app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().UnopenedBoosterPacks);
            }
        }
    }
}
