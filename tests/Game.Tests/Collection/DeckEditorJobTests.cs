using System.Linq;
using BravoNor;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.Identity;
using BravoNor.Tutorial;
using BravoNor.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests.Collection
{
    // The deck builder from the app's start: the tutorial a player meets after winning the first match without the
    // tutorial tag, and a new deck built for a picked hero, saved, renamed and synced.
    [Collection("Engine")]
    public class DeckEditorJobTests
    {
        // Taps a card of the editor, then the named button its underlay shows.
        private static void Tap(AppHost app, string card, string button)
        {
            Assert.True(app.Give(card));
            Assert.True(app.Give(card + "_Buttons_" + button));
            EngineLoop.RunFrame();
        }

        private static int DeckCount(int cardId)
        {
            return Object.FindObjectsOfType<CollectionCardFrameView>().Where(card => card.name == "Deck_Card_" + cardId).Sum(card => card.Count);
        }

        [Fact]
        public void TheDeckBuilderTutorialArrowsTheNewCardsAndSavesTheDeckAsTheHerosDefault()
        {
            using (AppHost app = AppHost.StartReturningPlayer(tutorialCompleted: false))
            {
                app.Shown<DeckEditorInstantiatingView>(ScreenName.DECK_EDITOR);
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<TutorialScrimView>() != null));
                Object.FindObjectOfType<TutorialScrimView>().OnPointerClick(null);
                EngineLoop.RunFrame();

                Assert.True(app.Give("Owned_Card_12"));
                Assert.NotNull(GameObject.Find("Owned_Card_12_Buttons_CantAdd"));    // only the arrowed cards may be added
                Tap(app, "Owned_Card_5", "Add");
                Tap(app, "Owned_Card_5", "Add");

                var decks = app.Get<PlayerDeckProvider>();
                Assert.True(app.RunUntil(() => decks.GetDeckIdsForHero("Penelopea").Count == 1));
                PlayerDeck plants = decks.FindDeckById(decks.GetDeckIdsForHero("Penelopea").Single());
                // 26 cards make no valid deck, so the saved deck is auto-built from the player's cards.
                Assert.Equal(20, plants.Cards.Count);
                Assert.Single(decks.GetDeckIdsForHero("CptBrainz"));
                Assert.Equal(plants.Id, app.Get<RecentDeckHelper>().GetRecentDeckId(FactionType.Plants));
                Assert.True(app.Get<UserService>().GetTagValue(UserTag.Tutorial1Completed) > 0);
            }
        }

        [Fact]
        public void AHeroPickedForANewDeckOpensItsEditorWhereCardsMoveWithinTheRulesAndTheDeckIsSavedRenamedAndSynced()
        {
            using (AppHost app = AppHost.StartReturningPlayer())
            {
                // No screen here holds the new-deck button, so its signal is dispatched.
                app.Get<ShowSelectHeroForNewDeckScreenSignal>().Dispatch(FactionType.Plants);
                var heroes = app.Shown<SelectHeroForNewDeckScreenView>(ScreenName.SELECT_HERO_FOR_NEW_DECK);
                heroes.DeckHeaderHeroSelectionPanelView.HandleHeroIconTap("Penelopea");
                var editor = app.Shown<DeckEditorInstantiatingView>(ScreenName.DECK_EDITOR);
                PlayerDeck deck = app.Get<PlayerDeckProvider>().FindDeckById(app.Get<PlayerDeckProvider>().GetDeckIdsForHero("Penelopea").Single());
                Assert.Equal("Penelopea Deck 1", deck.Name);

                for (int i = 0; i < 4; i++)
                {
                    Tap(app, "Owned_Card_4", "Add");
                }
                Assert.True(app.Give("Owned_Card_4"));
                Assert.Null(GameObject.Find("Owned_Card_4_Buttons_Add"));     // four copies at most
                Tap(app, "Owned_Card_1", "Add");
                Tap(app, "Deck_Card_1", "Remove");
                Assert.Equal((4, 0), (DeckCount(4), DeckCount(1)));

                editor.HandleBackButtonPressed();
                Assert.True(editor.RootConfirmationScreenGameObject.activeSelf);   // 4 of 40 cards: asked first
                editor.HandleSaveAndLeaveButtonPressed();
                Assert.Equal(new[] { 4, 4, 4, 4 }, deck.Cards);
                Assert.Equal(deck.Id, app.Get<RecentDeckHelper>().GetRecentDeckId(FactionType.Plants));

                // Nothing opens the rename screen from the app's screens; it is shown through the app's instantiator.
                app.Get<GameConfig>().PlayerSelectionData.DeckId = deck.Id;
                var nameScreen = app.Get<ResourceInstantiator>().InstantiatePrefab<DeckNameScreenView>("Prefabs/UI/DeckNameScreen", (GameObject)app.Context.contextView);
                Assert.True(app.Give("NameInput", "Sunny"));
                nameScreen.OnDismiss();

                Assert.True(app.Sync<SyncDecksSignal>());
                JObject serverDeck = (JObject)Assert.Single(app.Server.Player.Decks.Properties()).Value;
                Assert.Equal(("Sunny", "Penelopea"), ((string)serverDeck["Name"], (string)serverDeck["HeroId"]));
                Assert.Equal(new[] { 4, 4, 4, 4 }, serverDeck["Cards"].Values<int>());
                Assert.Equal("Sunny", app.Get<LocalPlayerDecksPersister>().LoadOrCreate().Decks.Single().Name);

                // Nothing dispatches the hero selection's end; it is dispatched as its command expects.
                app.Get<GameConfig>().PlayerSelectionData.HeroId = "Penelopea";
                app.Get<FinalizeHeroSelectionSignal>().Dispatch();
                Assert.Equal("Hero_Penelopea", app.Get<GameConfig>().PlayerSelectionData.HeroAssetId);
            }
        }
    }
}
