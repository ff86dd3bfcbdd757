using System.Collections.Generic;
using System.Linq;
using BravoNor.CardInspection;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests.Collection
{
    // The collection, card inspection, crafting and the hero and class overlays, for a returning player who owns the
    // basic cards of Penelopea and Captain Brainz. The landing screen holds no collection button here, so the
    // collection is opened with the signal the button's mediator dispatches.
    [Collection("Engine")]
    public class CollectionJobTests
    {
        private static List<int> CardsShown(CardLocation location)
        {
            return Object.FindObjectsOfType<CollectionCardFrameView>().Where(card => card.name.StartsWith(location + "_"))
                .Select(card => card.CardId).ToList();
        }

        // The view once its screen is on top and shown.
        // Taps (or types into) the named object, then lets the frame end.
        private static void Give(AppHost app, string name, string text = null)
        {
            Assert.True(app.Give(name, text));
            EngineLoop.RunFrame();
        }

        private static CollectionScreenView OpenCollection(AppHost app)
        {
            app.Get<ShowCollectionScreenSignal>().Dispatch();
            return app.Shown<CollectionScreenView>(ScreenName.COLLECTION_SCREEN);
        }

        [Fact]
        public void TheCollectionShowsOwnedAndMissingCardsWithSetProgressFindsCardsByNameAndLeadsBack()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                CollectionScreenView view = OpenCollection(app);

                Assert.Equal(new[] { 1, 2, 4, 6, 8 }, CardsShown(CardLocation.Owned).Where(id => id < 30).OrderBy(id => id));
                Assert.Contains(10, CardsShown(CardLocation.Unowned));
                Assert.True(Object.FindObjectsOfType<CollectionCardFrameView>().Where(card => card.CardId == 10).All(card => card.IsDisabled));
                // 11 basic cards owned at the deck limit, of 32 collectable basic cards.
                Assert.StartsWith("Gold: 0/", view.StatisticsLabel.text);
                Assert.Contains("Silver: 44/128", view.StatisticsLabel.text);

                Give(app, "SearchField", "sunflower");
                Assert.Equal(new[] { 1, 2 }, CardsShown(CardLocation.Owned).OrderBy(id => id));
                Assert.Empty(CardsShown(CardLocation.Unowned));

                Give(app, "BackButton");
                Assert.True(app.RunUntil(() => app.TopScreen() == ScreenName.LANDING_SCREEN));
            }
        }

        [Fact]
        public void ACardTappedInTheCollectionIsInspectedCraftedAndTheCraftReachesTheServer()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // Sparks granted on the server reach the player with the next inventory sync.
                app.Server.Player.Inventory["sparks"] = 120;
                Assert.True(app.Sync<SyncPlayerInventorySignal>());
                PlayerInventoryHolder holder = app.Get<PlayerInventoryHolder>();
                Assert.Equal(120, holder.GetLocalPlayerInventory().Sparks);
                OpenCollection(app);

                Give(app, "Unowned_Card_10");
                var overlay = app.Shown<CardInspectionOverlayView>(ShowCardInspectionOverlayCommand.SCREEN_NAME);
                Assert.True(app.RunUntil(() => overlay.GetComponentInChildren<CardInspectionPanelView>().InspectedCardId == 10));

                Give(app, "BuyButton");
                Give(app, "BuyButton");
                Assert.Equal("x2", overlay.OwnedCountLabel.text);
                Assert.False(overlay.BuyButton.interactable);       // 20 sparks left, 50 a copy
                Give(app, "CloseButton");               // closing commits the craft

                PlayerInventory inventory = holder.GetLocalPlayerInventory();
                Assert.True(app.RunUntil(() => inventory.Cards.ContainsKey(10)));
                Assert.Equal((2, 20), (inventory.Cards[10], inventory.Sparks));
                Assert.Equal((2, 20), ((int)app.Server.Player.Inventory["cards"]["10"], (int)app.Server.Player.Inventory["sparks"]));
                Assert.Equal(2, app.Get<LocalPlayerInventoryPersister>().LoadOrCreate().Cards[10]);
                Assert.True(app.RunUntil(() => app.TopScreen() == ScreenName.COLLECTION_SCREEN));
                Assert.Contains(10, CardsShown(CardLocation.Owned));
            }
        }

        [Fact]
        public void AClassBadgeOpensItsClassOverlayAndTheHeroOverlayShowsTheHerosClasses()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                OpenCollection(app);
                Give(app, "Owned_Card_1");
                var overlay = app.Shown<CardInspectionOverlayView>(ShowCardInspectionOverlayCommand.SCREEN_NAME);
                Give(app, "ColorButtonRight");
                var solar = app.Shown<CardColorDescriptionScreenView>("CardColorDescriptionScreen");
                Assert.Equal("Solar plants make extra sun and heal.", solar.DescriptionLabel.text);
                Assert.Single(solar.HeroIcons);                   // Penelopea is the one Solar hero

                // The hero overlay is opened by the hero inspection panel, which no screen here holds.
                app.Get<ShowHeroDescriptionSignal>().Dispatch(app.Get<HeroDataService>().GetHero("Penelopea"));
                var hero = app.Shown<HeroDescriptionScreenView>("HeroDescriptionScreen");
                Assert.Equal("A Guardian and Solar hero who keeps her plants standing and her sun flowing.", hero.Text.text);
                Assert.Equal((CardColor.Guardian, CardColor.Solar), (hero.ColorIconLeft.CardColor, hero.FrameRight.CardColor));

                Give(app, "HeroFirstColorButton");
                Assert.True(app.RunUntil(() => Object.FindObjectsOfType<CardColorDescriptionScreenView>()
                    .Any(view => view.CardColor == CardColor.Guardian)));
            }
        }
    }
}
