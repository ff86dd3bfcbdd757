using System.Collections.Generic;
using System.Linq;
using BravoNor.CardInspection;
using BravoNor.CollectionScreen;
using BravoNor.Decks;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests.Collection
{
    // The jobs of the collection, card inspection and crafting, decks and hero selection, for a new player who owns
    // the basic cards of Penelopea and Captain Brainz.
    [Collection("Engine")]
    public class CollectionJobTests
    {
        private static List<int> CardsShown(CollectionScreenView view, CardLocation location)
        {
            return view.CardPanel.GetCardGroupViews(location)[0].GetComponentsInChildren<CollectionCardFrameView>().Select(card => card.CardId).ToList();
        }

        [Fact]
        public void TheCollectionShowsOwnedAndMissingCardsWithSetProgressAndFindsCardsByName()
        {
            using (var app = CollectionJobContext.Create())
            {
                var view = app.Show<CollectionScreenView>(ShowCollectionScreenCommand.PREFAB_PATH);

                Assert.Equal(new[] { 1, 2, 4, 6, 8 }, CardsShown(view, CardLocation.Owned).Where(id => id < 30).OrderBy(id => id));
                Assert.Contains(10, CardsShown(view, CardLocation.Unowned));
                Assert.True(view.CardPanel.GetCardGroupViews(CardLocation.Unowned)[0].GetComponentsInChildren<CollectionCardFrameView>().All(card => card.IsDisabled));
                // 11 basic cards owned at the deck limit, of 17 collectable basic cards.
                Assert.StartsWith("Gold: 0/", view.StatisticsLabel.text);
                Assert.Contains("Silver: 44/68", view.StatisticsLabel.text);

                view.SearchField.text = "sunflower";
                EngineLoop.RunFrame();
                Assert.Equal(new[] { 1, 2 }, CardsShown(view, CardLocation.Owned).OrderBy(id => id));
                Assert.Empty(CardsShown(view, CardLocation.Unowned));
            }
        }

        [Fact]
        public void ACardIsInspectedAndCraftedInTheOverlayAndTheCraftReachesTheServer()
        {
            using (var app = CollectionJobContext.Create())
            {
                app.Server.Player.Inventory["sparks"] = 120;
                app.Server.Player.Inventory["cards"]["1"] = 4;
                app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Sparks = 120;

                app.Get<ShowCardInspectionOverlaySignal>().Dispatch(new CardInspectionOverlayConfig
                {
                    CardsToBeViewed = new List<int> { 1, 10 }, InitiallyViewedCardIndex = 1, ShowCrafting = true, Wrapping = true
                });
                CardInspectionOverlayView overlay = null;
                Assert.True(app.RunUntil(() => (overlay = Object.FindObjectOfType<CardInspectionOverlayView>()) != null));
                Assert.Equal(10, overlay.GetComponentInChildren<CardInspectionPanelView>().InspectedCardId);

                overlay.BuyButton.onClick.Invoke();
                overlay.BuyButton.onClick.Invoke();
                Assert.Equal("x2", overlay.OwnedCountLabel.text);
                Assert.False(overlay.BuyButton.interactable);       // 20 sparks left, 50 a copy
                overlay.NextButton.onClick.Invoke();                // pages on to Sunflower, committing the craft

                PlayerInventory inventory = app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.True(app.RunUntil(() => inventory.Cards.ContainsKey(10)));
                Assert.Equal((2, 20), (inventory.Cards[10], inventory.Sparks));
                Assert.Equal((2, 20), ((int)app.Server.Player.Inventory["cards"]["10"], (int)app.Server.Player.Inventory["sparks"]));
                Assert.Equal(1, overlay.GetComponentInChildren<CardInspectionPanelView>().InspectedCardId);
                Assert.Equal(2, app.Get<LocalPlayerInventoryPersister>().LoadOrCreate().Cards[10]);
            }
        }

        // The overlay screen as its prefab holds it, its values set before it wakes.
        private static T ShowOverlay<T>(CollectionJobContext app, string prefabPath, System.Action<T> configure) where T : UnityEngine.Component
        {
            var holder = new GameObject("Overlay");
            holder.SetActive(false);
            holder.transform.SetParent(((GameObject)app.contextView).transform, false);
            T view = Object.Instantiate(Resources.Load<GameObject>(prefabPath), holder.transform).GetComponent<T>();
            configure(view);
            holder.SetActive(true);
            return view;
        }

        [Fact]
        public void TheHeroOverlayShowsItsClassesAndABadgeOpensTheOverlayOfItsClass()
        {
            using (var app = CollectionJobContext.Create())
            {
                var hero = ShowOverlay<HeroDescriptionScreenView>(app, "Prefabs/UI/HeroDescriptionScreen",
                    view => view.HeroConfig = app.Get<BravoNor.Core.Services.HeroDataService>().GetHero("Penelopea"));
                Assert.Equal("Penelopea_description", hero.Text.text);
                Assert.Equal((BravoNor.Engine.Components.CardColor.Guardian, BravoNor.Engine.Components.CardColor.Solar),
                    (hero.ColorIconLeft.CardColor, hero.FrameRight.CardColor));

                var solar = ShowOverlay<CardColorDescriptionScreenView>(app, "Prefabs/UI/CardColorDescriptionScreen",
                    view => view.SetCardColor(hero.HeroSecondColorButton.Color));
                Assert.Equal("Color_Solar_description", solar.DescriptionLabel.text);
                Assert.Single(solar.HeroIcons);                   // Penelopea is the one Solar hero

                hero.HeroFirstColorButton.OnPointerClick(null);
                Assert.True(app.RunUntil(() => Object.FindObjectsOfType<CardColorDescriptionScreenView>()
                    .Any(view => view.CardColor == BravoNor.Engine.Components.CardColor.Guardian)));
            }
        }

        [Fact]
        public void DecksAreStoredRenamedAndSyncedAndAHeroIsPickedForADeck()
        {
            using (var app = CollectionJobContext.Create())
            {
                var decks = app.Get<PlayerDeckProvider>();
                PlayerDeck deck = decks.CreateNewDeck("Penelopea");
                Assert.Equal("Penelopea Deck 1", deck.Name);
                deck.Cards.AddRange(new[] { 1, 1, 6 });
                decks.PersistChanges();
                string deletedId = decks.CreateNewDeck("CptBrainz").Id;
                decks.PersistChanges();
                decks.DeleteDeck(deletedId);
                decks.PersistChanges();
                Assert.Equal(new[] { deck.Id }, decks.GetDeckIdsForFaction(FactionType.Plants));
                Assert.False(decks.HasDecksForFaction(FactionType.Zombies));

                app.Get<GameConfig>().PlayerSelectionData.DeckId = deck.Id;
                var nameScreen = app.Show<DeckNameScreenView>("Prefabs/UI/DeckNameScreen");
                nameScreen.NameInput.text = "Sunny";
                nameScreen.OnDismiss();

                Assert.True(app.Sync(app.Get<SyncDecksSignal>()));
                Assert.False(app.Get<DecksDeltaHolder>().NeedsSync());
                JObject serverDeck = (JObject)Assert.Single(app.Server.Player.Decks.Properties()).Value;
                Assert.Equal(("Sunny", "Penelopea"), ((string)serverDeck["Name"], (string)serverDeck["HeroId"]));
                Assert.Equal(new[] { 1, 1, 6 }, serverDeck["Cards"].Values<int>());
                Assert.Equal("Sunny", app.Get<LocalPlayerDecksPersister>().LoadOrCreate().Decks.Single().Name);

                Assert.Equal(new[] { "Penelopea" }, app.Get<UnlockedHeroesSelector>().GetUnlockedHeroes(FactionType.Plants));
                app.Get<GameConfig>().PlayerSelectionData.HeroId = "Penelopea";
                app.Get<FinalizeHeroSelectionSignal>().Dispatch();
                Assert.Equal("Hero_Penelopea", app.Get<GameConfig>().PlayerSelectionData.HeroAssetId);
            }
        }
    }
}
