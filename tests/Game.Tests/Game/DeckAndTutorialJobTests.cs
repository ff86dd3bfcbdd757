/*
 * Exercises two game jobs in a running returning-player app: building a deck for a hero that has
 * none, and showing tutorial panels. EarnCardsFor grants unowned cards a hero may play, and the
 * deck test then checks the built deck against what is owned. The deck holds at most forty cards
 * and four copies of any card, uses only allowed cards, and is saved as the faction's recent deck.
 * The tutorial test taps a panel away, then sends requests that must be dismissed at once,
 * counting dismissals.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.DeckEditor;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Tutorial;
using Xunit;

namespace Game.Tests.Game
{
    [Collection("Engine")]
    public class DeckAndTutorialJobTests
    {
        // Cards the player earns: copies of each card the hero may play that they do not own yet.
        internal static void EarnCardsFor(AppHost app, string heroId, int copies, int firstCopies)
        {
            // The inventory is read when called, so cards already owned are skipped and keep their
            // counts.
            HeroConfig hero = app.Get<HeroDataService>().GetHero(heroId);
            Dictionary<int, int> owned = app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards;
            var cards = new List<CardData>();
            app.Get<CardDataProvider>().GetAllCards(cards);
            // Maps card id to copies; a repeated id in the provider's list would make ToDictionary
            // throw.
            var earned = cards.Where(card => !owned.ContainsKey(card.Id) && DeckEditorUtils.IsCardAllowedInMainDeck(hero, card))
                .ToDictionary(card => card.Id, card => copies);
            // One card gets firstCopies instead; with 6 and 2, that card has 2 copies and the rest
            // have 6, above the four-copy cap. First throws if the hero has no unowned allowed
            // card.
            earned[earned.Keys.First()] = firstCopies;
            app.Get<AddCardsToLocalPlayerInventorySignal>().Dispatch(earned);
        }

        // A hero without a deck gets one built from the cards the player owns, saved as the faction's recent deck; a hero with one gets none.
        [Fact]
        public void HeroWithoutADeckGetsOneAutoBuiltFromOwnedCardsTheHeroMayPlay()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                PlayerDeckProvider decks = app.Get<PlayerDeckProvider>();
                Assert.Empty(decks.GetDeckIdsForHero("Penelopea"));
                EarnCardsFor(app, "Penelopea", 6, 2);
                // Dispatched twice: the single deck afterwards shows the second call adds none.
                app.Get<EnsureDeckExistsForHeroSignal>().Dispatch("Penelopea");
                app.Get<EnsureDeckExistsForHeroSignal>().Dispatch("Penelopea");

                string deckId = Assert.Single(decks.GetDeckIdsForHero("Penelopea"));
                List<int> cards = decks.FindDeckById(deckId).Cards;
                Assert.Equal(deckId, app.Get<RecentDeckHelper>().GetRecentDeckId(FactionType.Plants));
                HeroConfig hero = app.Get<HeroDataService>().GetHero("Penelopea");
                Dictionary<int, int> owned = app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards;
                CardDataProvider data = app.Get<CardDataProvider>();
                // Expected size counts at most four copies of each owned playable card; 6 owned
                // counts 4, 2 owned counts 2, and the deck holds min(40, that sum).
                int playable = owned.Where(card => DeckEditorUtils.IsCardAllowedInMainDeck(hero, data.GetCardData(card.Key))).Sum(card => System.Math.Min(4, card.Value));
                Assert.Equal(System.Math.Min(40, playable), cards.Count);
                Assert.All(cards.GroupBy(id => id), copies =>
                {
                    Assert.True(copies.Count() <= System.Math.Min(4, owned[copies.Key]));
                    Assert.True(DeckEditorUtils.IsCardAllowedInMainDeck(hero, data.GetCardData(copies.Key)));
                });

                // Every shipped hero, with all the shipped cards it may play, gets a legal deck.
                foreach (string heroId in app.Get<HeroDataService>().GetAllHeroIds().Where(id => id != "Penelopea"))
                {
                    // Four copies of each unowned allowed card, then validity checked; heroId is
                    // the assertion message so a failure names the hero.
                    EarnCardsFor(app, heroId, 4, 4);
                    app.Get<EnsureDeckExistsForHeroSignal>().Dispatch(heroId);
                    Assert.True(app.Get<SelectedDeckProvider>().IsValidDeck(Assert.Single(decks.GetDeckIdsForHero(heroId))), heroId);
                }
            }
        }

        /// <summary>
        /// Fires on demand, has count 1 and shares the deck builder FTUE tag, which the first panel
        /// has already set to 1.
        /// </summary>
        private class LimitedTrigger : TutorialTrigger
        {
            public bool Fires;

            public bool ShouldTrigger() { return Fires; }
            public int GetTriggerCount() { return 1; }
            public string GetFeatureUnlockQuestId() { return string.Empty; }
            public string GetTutorialViewPath() { return "Prefabs/FTUE/DeckEditorFtueScrimDone"; }
            public UserTag GetTutorialTag() { return UserTag.Tutorial_DeckBuilderFtue; }
            public bool IsDebugIgnoreSeenTag() { return false; }
        }

        // The deck builder lesson's panel overlays the screen until tapped; a trigger that does not fire,
        // or that has been seen its number of times, shows nothing and lets the caller go on at once.
        [Fact]
        public void TutorialPanelShowsWhenItsTriggerFiresUntilTappedAndNoMoreThanItsCount()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                ScreenLoader screens = app.Get<ScreenLoader>();
                UserService user = app.Get<UserService>();
                int dismissed = 0;
                var request = new TutorialRequest { BaseScreenName = "DeckEditor", TutorialTrigger = new DeckEditorFtueTutorialTrigger("Prefabs/FTUE/DeckEditorFtueScrimIntro") };
                request.OnTutorialDismissed.AddListener(() => dismissed++);
                app.Get<ShowTutorialSignal>().Dispatch(request);
                Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == "DeckEditorTutorial"));
                // The tag is set when the panel shows, before it is tapped.
                Assert.Equal(1, user.GetTagValue(UserTag.Tutorial_DeckBuilderFtue));
                Assert.Equal(0, dismissed);
                Assert.True(app.Give("DeckEditorFtueScrimIntro(Clone)"));
                Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == "LandingScreen"));
                Assert.Equal(1, dismissed);

                var trigger = new LimitedTrigger();
                // First not firing, then firing with its count already used: both are dismissed at
                // once and show nothing, so dismissed goes from 1 to 3 and the tag stays 1.
                foreach (bool fires in new[] { false, true })
                {
                    trigger.Fires = fires;
                    var limited = new TutorialRequest { BaseScreenName = "Landing", TutorialTrigger = trigger };
                    limited.OnTutorialDismissed.AddListener(() => dismissed++);
                    app.Get<ShowTutorialSignal>().Dispatch(limited);
                }
                // A condition that never holds runs the app to the limit of 30, giving any wrongly
                // shown panel time to appear.
                app.RunUntil(() => false, 30);
                Assert.Equal(3, dismissed);
                Assert.Equal("LandingScreen", screens.GetTopScreen().Name);
                Assert.Equal(1, user.GetTagValue(UserTag.Tutorial_DeckBuilderFtue));
            }
        }
    }
}
