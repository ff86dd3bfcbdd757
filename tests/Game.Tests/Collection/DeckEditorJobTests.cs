using System.Linq;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Ftue;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.Tutorial;
using BravoNor.UI;
using UnityEngine;
using Xunit;
using ButtonStyle = BravoNor.UI.CollectionCardButtonUnderlayView.ButtonStyleType;

namespace Game.Tests.Collection
{
    [Collection("Engine")]
    public class DeckEditorJobTests
    {
        // The editor screen as its prefab holds it: the deck editor view referenced, the config set before it wakes.
        private static DeckEditorController OpenEditor(CollectionJobContext app, CardScreenConfig config)
        {
            var screen = new GameObject("DeckEditor");
            screen.SetActive(false);
            screen.transform.SetParent(((GameObject)app.contextView).transform, false);
            var view = screen.AddComponent<DeckEditorInstantiatingView>();
            view.DeckEditorParent = new GameObject("Parent", typeof(RectTransform)).GetComponent<RectTransform>();
            view.DeckEditorParent.SetParent(screen.transform, false);
            view.DeckEditorPrefab = Resources.Load<GameObject>("Prefabs/UI/DeckEditorView").GetComponent<DeckEditorView>();
            view.CardScreenConfig = config;
            view.RootConfirmationScreenGameObject = new GameObject("Confirmation");
            view.RootConfirmationScreenGameObject.transform.SetParent(screen.transform, false);
            bool loaded = false;
            view.OnDeckEditorLoadedSignal.AddListener(() => loaded = true);
            screen.SetActive(true);
            Assert.True(app.RunUntil(() => loaded));
            view.OnTransitionFinishedSignal.Dispatch();
            return (DeckEditorController)typeof(DeckEditorInstantiatingViewMediator).GetField("CardScreenController",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(screen.GetComponent<DeckEditorInstantiatingViewMediator>());
        }

        private static void Tap(DeckEditorController editor, int cardId, CardLocation location, ButtonStyle button)
        {
            CardScreenPanelManager panel = editor.DeckEditorView.CardScreenPanelManager;
            int viewId = editor.CardViews.FindViewIdForCardIdInLocation(cardId, location);
            panel.GetCardGroupView(viewId).GetCardView(viewId).OnPointerClick(null);
            CollectionCardButtonUnderlayView underlay = panel.GetCardGroupView(viewId).GetButtonUnderlay(viewId);
            Assert.Contains(button, underlay.ShownButtons);
            underlay.GetButton(button).onClick.Invoke();
        }

        [Fact]
        public void TheDeckBuilderLessonArrowsTheNewCardsAndSavesAnAutoBuiltDeckForEachFaction()
        {
            using (var app = CollectionJobContext.Create())
            {
                app.injectionBinder.Bind<FunnelProgressTracker>().ToSingleton();
                app.injectionBinder.Bind<SendCopernicusFunnelEventSignal>().ToSingleton();
                app.injectionBinder.Bind<ShowGameSignal>().ToSingleton();
                app.injectionBinder.Bind<ShowPlantNarrativeMomentSignal>().ToSingleton();
                var script = ScriptableObject.CreateInstance<DeckEditorFtueScript>();
                script.HeroId = "Penelopea";
                script.CardsInDeck.CardEntries.Add(new CardEntry { CardGuid = 1, NumCopies = 4 });
                script.CardsToAdd.CardEntries.Add(new CardEntry { CardGuid = 2, NumCopies = 2 });
                var scrim = ScriptableObject.CreateInstance<DeckEditorFtueStepShowScrim>();
                scrim.ScrimPrefabPath = "Prefabs/FTUE/DeckEditorFtueScrimIntro";
                script.Steps.AddRange(new DeckEditorFtueStep[]
                {
                    scrim, ScriptableObject.CreateInstance<DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeck>(),
                    ScriptableObject.CreateInstance<DeckEditorFtueStepWaitForAllCardsToBeAdded>(),
                    ScriptableObject.CreateInstance<DeckEditorFtueStepSaveAsDefaultDeck>()
                });
                var data = app.Get<FtueDeckEditorDataProvider>();
                data.Script = script;
                var editor = (DeckEditorFtueFromScriptController)OpenEditor(app, new CardScreenConfig
                {
                    HeroId = "Penelopea", DeckEditorControllerType = typeof(DeckEditorFtueFromScriptController), DeckEditorDataProvider = data
                });

                TutorialScrimView shownScrim = null;
                Assert.True(app.RunUntil(() => (shownScrim = Object.FindObjectOfType<TutorialScrimView>()) != null));
                Assert.Empty(editor.BouncingArrowsForCardViewIds);
                shownScrim.OnPointerClick(null);
                Assert.Single(editor.BouncingArrowsForCardViewIds);
                Tap(editor, 1, CardLocation.Owned, ButtonStyle.CantAdd);    // only arrowed cards may be added
                Tap(editor, 2, CardLocation.Owned, ButtonStyle.Add);
                Tap(editor, 2, CardLocation.Owned, ButtonStyle.Add);

                Assert.Empty(editor.BouncingArrowsForCardViewIds);
                Assert.Equal(6, editor.CardCounts.GetCardCount(CardLocation.Deck));
                // Six cards make no valid deck, so the saved deck is auto-built from the player's cards.
                var decks = app.Get<PlayerDeckProvider>();
                PlayerDeck plants = decks.FindDeckById(Assert.Single(decks.GetDeckIdsForHero("Penelopea")));
                Assert.Equal(20, plants.Cards.Count);
                Assert.Single(decks.GetDeckIdsForHero("CptBrainz"));
                Assert.Equal(plants.Id, app.Get<RecentDeckHelper>().GetRecentDeckId(FactionType.Plants));
            }
        }

        [Fact]
        public void ADeckIsEditedWithinTheDeckRulesAndSavedWhenLeaving()
        {
            using (var app = CollectionJobContext.Create())
            {
                var decks = app.Get<PlayerDeckProvider>();
                PlayerDeck deck = decks.CreateNewDeck("Penelopea");
                deck.Cards.AddRange(new[] { 1, 1, 1, 1, 2, 3 });    // no Solar Flare Bloom (3) is owned
                var data = app.Get<PlayerDeckDeckEditorDataProvider>();
                data.DeckId = deck.Id;
                DeckEditorController editor = OpenEditor(app, new CardScreenConfig
                {
                    HeroId = "Penelopea", DeckEditorControllerType = typeof(DeckEditorController), DeckEditorDataProvider = data
                });

                Assert.Equal((5, 0, 3), (editor.CardCounts.GetCardCount(CardLocation.Deck), editor.CardCounts.GetCardCount(1, CardLocation.Owned),
                    editor.CardCounts.GetCardCount(2, CardLocation.Owned)));
                Assert.Contains(3, editor.CardCounts.GetCardTypes(CardLocation.Unowned));
                Assert.Equal(3, editor.CardCounts.GetCardTypes(CardLocation.Superpower).Count);
                Assert.DoesNotContain(10, editor.CardCounts.GetCardTypes(CardLocation.Unowned));  // not Penelopea's class

                for (int i = 0; i < 4; i++)
                {
                    Tap(editor, 4, CardLocation.Owned, ButtonStyle.Add);
                }
                Assert.False(editor.CanAddToDeck(4));               // four copies at most
                Tap(editor, 1, CardLocation.Deck, ButtonStyle.Remove);
                Assert.Equal(8, editor.DeckEditorView.DeckHeaderDeckInfoBarView.CardCount);

                var owner = Object.FindObjectOfType<DeckEditorInstantiatingView>();
                owner.HandleBackButtonPressed();
                Assert.True(owner.RootConfirmationScreenGameObject.activeSelf);   // 8 of 40 cards: asked first
                owner.HandleSaveAndLeaveButtonPressed();

                Assert.Equal(new[] { 1, 1, 1, 2, 4, 4, 4, 4 }, deck.Cards.OrderBy(id => id));
                Assert.Equal(deck.Id, app.Get<RecentDeckHelper>().GetRecentDeckId(FactionType.Plants));
                Assert.Equal(8, app.Get<LocalPlayerDecksPersister>().LoadOrCreate().Decks.Single().Cards.Count);
            }
        }
    }
}
