using System.Linq;
using BravoNor.Application;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using Xunit;

namespace Game.Tests.Game
{
    [Collection("Engine")]
    public class AutoDeckBuilderTests
    {
        [Fact]
        public void FillsTheDeckWithOwnedCardsTheHeroMayPlayUpToFourCopies()
        {
            using (var app = new MatchTestApp())
            {
                var binder = app.Context.injectionBinder;
                binder.Bind<PlayerInventoryHolder>().To<PlayerInventoryHolderImpl>().ToSingleton();
                binder.Bind<LocalDataProvider>().To<JsonLocalDataProvider>().ToSingleton();
                binder.Bind<FilePaths>().ToSingleton();
                binder.Bind<FileSystem>().To<FileSystemImpl>().ToSingleton();
                binder.Bind<AffinityCalculator>().ToSingleton();
                binder.Bind<DeckThemeProvider>().ToSingleton();
                binder.Bind<AutoDeckBuilder>().ToSingleton();
                var inventory = new PlayerInventory();
                foreach (int cardId in new[] { 1, 2, 3, 5, 6, 7, 8, 9, 12, 10, 13, 30, 100 })
                {
                    inventory.Cards[cardId] = 6;
                }
                inventory.Cards[4] = 2;
                app.Get<PlayerInventoryHolder>().SetLocalPlayerInventory(inventory);
                var existing = new DeckData { DeckName = "Mine" };
                existing.MainDeckCardIds.AddRange(new[] { 9, 9, 9 });

                AutoDeckBuilderResults results = app.Get<AutoDeckBuilder>().BuildDeckForHero("Penelopea", "", existing);

                var cards = results.DeckData.MainDeckCardIds;
                Assert.Same(existing, results.DeckData);
                Assert.Equal(AutoDeckBuilder.DEFAULT_DECK_THEME, results.Theme);
                // Ten cards fit Penelopea; with two Sunburns owned that is 38 copies, short of 40.
                Assert.Equal(38, cards.Count);
                Assert.All(cards.GroupBy(id => id), copies => Assert.True(copies.Count() <= 4));
                Assert.Equal(4, cards.Count(id => id == 9));
                Assert.Equal(2, cards.Count(id => id == 4));
                // Penelopea plays Guardian and Solar plants: no MegaGro, Smarty, zombie or superpower card.
                Assert.DoesNotContain(cards, id => id == 10 || id == 13 || id == 30 || id == 100);
            }
        }
    }
}
