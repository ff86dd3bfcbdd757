/*
 * Drives whole matches through the running app inside an AppHost. RunUntil pumps frames until a
 * condition holds, and Give sends a tap to a named object. The board view is checked against the
 * engine and the models that the game's own context injects. StartFirstMatch taps through the
 * prologue to the board, and PlayOut plays turns until the result text is set; both rely on
 * WaitForBoard, Tap and GameContext. App-level services come from app.Get and match state from the
 * game context's binder, so every assertion is made after RunUntil has pumped the frames that
 * should produce it.
 */
using System.Collections.Generic;
using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Records;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using BravoNor.Quests;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Component = UnityEngine.Component;
using Object = UnityEngine.Object;

namespace Game.Tests.Game
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, not in parallel, so these tests
    /// never share Unity's scene, FindObjectOfType results or EventSystem.current at the same time.
    /// </summary>
    [Collection("Engine")]
    public class MatchJobTests
    {
        /// <summary>
        /// Pumps frames until a GameView exists and has all five lanes, then returns it; assigning
        /// inside the lambda keeps the view found, so no second search is needed. The test fails
        /// here if RunUntil gives up first.
        /// </summary>
        private static GameView WaitForBoard(AppHost app)
        {
            GameView board = null;
            Assert.True(app.RunUntil(() => (board = Object.FindObjectOfType<GameView>()) != null && board.Lanes.Count == 5));
            return board;
        }

        /// <summary>
        /// Sends a pointer click straight to the card's game object through Unity's event system,
        /// so the card's click handler runs as if tapped, with no screen position needed; it relies
        /// on an EventSystem being current in the scene.
        /// </summary>
        private static void Tap(CardView card)
        {
            ExecuteEvents.Execute(((Component)card).gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// Finds the GameContextView above the board in the hierarchy and casts its context, so the
        /// tests can resolve the game's own History, GameModel and GameEngine from its
        /// injectionBinder.
        /// </summary>
        private static MVCSContext GameContext(GameView board)
        {
            return (MVCSContext)board.GetComponentInParent<GameContextView>().context;
        }

        // Each turn the player taps each fighter they can pay for, then a free lane, then the fight button.
        private static int PlayOut(AppHost app, GameView board)
        {
            // Counts fighters the local player placed, which callers use to prove at least one
            // play happened.
            int played = 0;
            // Stops once the result text is set, which marks the end of the match, or after 100
            // turns as a cap.
            for (int turn = 0; turn < 100 && string.IsNullOrEmpty(board.ResultText.text); turn++)
            {
                // Waits up to 3000 for either the player's turn, shown by a usable end-turn
                // button, or the end of the match during the opponent's turn.
                Assert.True(app.RunUntil(() => board.EndTurnButton.interactable || !string.IsNullOrEmpty(board.ResultText.text), 3000));
                CardView card;
                LaneViewComponent lane;
                // Each pass takes the first fighter whose shown sun cost fits the current sun, and
                // the first lane with nothing on the local side (GetCard(true)); it stops when
                // either is missing or the match ends. Example: with 2 sun and fighters costing 1
                // and 3, the 1-cost card is played, leaving 1 sun, and the 3-cost card is never
                // picked that turn.
                while (string.IsNullOrEmpty(board.ResultText.text)
                    && (card = board.LocalHand.GetCards().FirstOrDefault(c => c.GetCardData().IsFighter && c.GetCardData().DisplaySunCost <= board.LocalPlayer.GetSun())) != null
                    && (lane = board.Lanes.FirstOrDefault(l => l.GetCard(true) == null)) != null)
                {
                    // Sun is read before the tap so that the deduction can be checked once the
                    // card lands.
                    int sun = board.LocalPlayer.GetSun();
                    // Tapping selects the card; giving the lane's name then taps that lane as its
                    // target.
                    Tap(card);
                    Assert.True(app.Give(lane.name));
                    // A play counts only once this same CardView sits in the lane. After that it
                    // must be gone from the hand, and the sun must have dropped by exactly its
                    // displayed cost.
                    Assert.True(app.RunUntil(() => lane.GetCard(true) == card));
                    Assert.DoesNotContain(card, board.LocalHand.GetCards());
                    Assert.Equal(sun - card.GetCardData().DisplaySunCost, board.LocalPlayer.GetSun());
                    played++;
                }
                // The turn is ended only if the last play did not finish the match.
                if (string.IsNullOrEmpty(board.ResultText.text))
                {
                    Assert.True(app.Give("EndTurnButton"));
                }
            }
            return played;
        }

        // A new player taps through the prologue into the first match.
        private static GameView StartFirstMatch(AppHost app)
        {
            ScreenLoader screens = app.Get<ScreenLoader>();
            Assert.True(app.RunUntil(() => screens.GetTopScreen() != null));
            // The continue tap is sent inside the condition, so it is repeated each time the
            // condition is checked. Every prologue screen that asks to continue therefore gets a
            // tap, until the game screen is on top.
            Assert.True(app.RunUntil(() =>
            {
                Host.AppStart.Give(new KeyValuePair<string, string>("ContinueButton", null));
                return screens.GetTopScreen().Name == ShowGameCommand.GAME_SCREEN_NAME;
            }));
            return WaitForBoard(app);
        }

        [Fact]
        public void NewPlayerPlaysTheFirstMatchFromThePrologueToItsEnd()
        {
            using (var app = new AppHost())
            {
                ScreenLoader screens = app.Get<ScreenLoader>();
                GameView board = StartFirstMatch(app);
                // A new player's first match must be set up for the node FTUE_1.
                Assert.Equal("FTUE_1", app.Get<GameConfig>().ProgressionNode.NodeId);

                // The tutorial message holds the replay and the moves until it is tapped.
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<FTUEMessageViewComponent>() != null));
                // The history's record count is taken while the tutorial message is up and is
                // compared after a wait, to prove the replay does not move on.
                History history = GameContext(board).injectionBinder.GetInstance<History>();
                int records = history.GetRecords().Count;
                // A condition that is never true makes RunUntil pump frames for the whole 200
                // limit; its result is ignored on purpose.
                app.RunUntil(() => false, 200);
                Assert.Equal(records, history.GetRecords().Count);
                // Zero sun shows the first turn has not started either.
                Assert.Equal(0, board.LocalPlayer.GetSun());
                // Tapping the message's area releases the match: the first turn brings 1 sun and a
                // 4-card hand, and the message is gone.
                Assert.True(app.Give("TapArea"));
                Assert.True(app.RunUntil(() => board.LocalPlayer.GetSun() == 1 && board.LocalHand.GetCards().Count == 4));
                Assert.True(Object.FindObjectOfType<FTUEMessageViewComponent>() == null);

                Assert.True(PlayOut(app, board) > 0);
                Assert.Equal(GameState.Over, GameContext(board).injectionBinder.GetInstance<GameModel>().GameState);
                // If both heroes are at zero or below, the expected text is the won text, because
                // only the opponent's health decides it.
                Assert.True(board.LocalPlayer.GetHealth() <= 0 || board.OpponentPlayer.GetHealth() <= 0);
                string won = board.OpponentPlayer.GetHealth() <= 0 ? GameOverRecordProcessor.WON_TEXT : GameOverRecordProcessor.LOST_TEXT;
                Assert.Equal(won, board.ResultText.text);
                // After the result, the top screen must become PVEYouWon or PVEYouLost to match
                // the shown text.
                Assert.True(app.RunUntil(() => screens.GetTopScreen().Name == (won == GameOverRecordProcessor.WON_TEXT ? "PVEYouWon" : "PVEYouLost")));
            }
        }

        // The campaign's first battle with the player's own deck and the hero's chain quest active; each time the player
        // is asked to move, the board shows what the engine holds.
        [Fact]
        public void ReturningPlayerPlaysACampaignBattleAgainstTheAiWithTheirDeckAndQuest()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                // Uses the deck tests' helper, then the deck signal, so the hero has a deck before
                // the campaign screen reads the player's selection.
                DeckAndTutorialJobTests.EarnCardsFor(app, "Penelopea", 4, 4);
                app.Get<EnsureDeckExistsForHeroSignal>().Dispatch("Penelopea");
                // A player past onboarding gets the quests, among them the chain quest of each hero they own.
                app.Get<UserService>().Tag(UserTag.Competitve_Onboarding_Complete);
                // The forced sync loads the quests now; the wait then confirms HQ_Penelopea_1 is
                // the hero's active quest before the battle starts.
                app.Get<QuestProvider>().LoadAvailableQuestsAndSync(new QuestProviderImpl.IsolatedSyncRequest { LevelRequired = SyncLevelRequired.Force });
                Assert.True(app.RunUntil(() => app.Get<ClientQuestHolder>().GetActiveHeroQuest("Penelopea") == "HQ_Penelopea_1"));
                app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
                GameConfig config = app.Get<GameConfig>();
                // The selected deck id and its card ids are captured here so the opening hand and
                // the match's setup can be checked against them later.
                string deckId = config.PlayerSelectionData.DeckId;
                List<int> deck = app.Get<PlayerDeckProvider>().FindDeckById(deckId).Cards;
                // The player picks the map's first battle.
                Assert.True(app.Give("Campaign_Plant_001_1"));

                // On the way to the board the versus screen shows the player's hero against the node's opponent.
                BravoNor.VersusScreen.VersusScreenView versus = null;
                // Waits for the hero label to be filled, not just for the view to exist, before
                // reading both hero names.
                Assert.True(app.RunUntil(() => (versus = Object.FindObjectOfType<BravoNor.VersusScreen.VersusScreenView>()) != null && versus.PlantHeroName.text != ""));
                Assert.Equal(("Penelopea", "Captain Brainz"), (versus.PlantHeroName.text, versus.ZombieHeroName.text));
                GameView board = WaitForBoard(app);
                Assert.Equal(ShowGameCommand.GAME_SCREEN_NAME, app.Get<ScreenLoader>().GetTopScreen().Name);
                Assert.Equal("Campaign_Plant_001_1", config.ProgressionNode.NodeId);
                Assert.Equal(deckId, config.PlayerSelectionData.DeckId);
                MVCSContext game = GameContext(board);
                var engine = game.injectionBinder.GetInstance<GameEngine>();
                var model = game.injectionBinder.GetInstance<GameModel>();
                var mismatches = new List<string>();
                int checks = 0;
                // Runs each time the animation queue empties. It checks only while the match is
                // running and the view has processed every record the engine holds, because a
                // board still catching up would differ from the engine without being wrong.
                // Differences are gathered in a list and asserted after the match.
                game.injectionBinder.GetInstance<AnimationQueueEmptySignal>().AddListener(() =>
                {
                    if (engine.IsGameOver || game.injectionBinder.GetInstance<HistoryProcessorModel>().CurrentPositionInHistory < engine.History.GetRecords().Count)
                    {
                        return;
                    }
                    checks++;
                    // For each player it compares the hand's entity ids in order (SequenceEqual,
                    // so order counts), the sun and the current health.
                    foreach (bool local in new[] { true, false })
                    {
                        Entity hero = engine.Entities.GetEntityById(local ? model.LocalPlayerId : model.OpponentPlayerId);
                        PlayerViewComponent heroView = local ? board.LocalPlayer : board.OpponentPlayer;
                        // The cast gives both branches of the conditional the same type.
                        HandView hand = local ? (HandView)board.LocalHand : board.OpponentHand;
                        if (!hero.GetComponent<Player>().Hand.SequenceEqual(hand.GetCards().Select(c => c.GetCardEntityId()))
                            || heroView.GetSun() != hero.GetComponent<Player>().Sun || heroView.GetHealth() != hero.GetComponent<Health>().Current)
                        {
                            mismatches.Add("turn " + engine.TurnNumber + (local ? " local" : " opponent") + " hand, sun or health");
                        }
                    }
                    // For each lane and each side, the engine's fighter id is compared with the
                    // shown card's entity id. Empty counts as -1 on both sides, so a lane empty in
                    // both agrees.
                    foreach (LaneViewComponent lane in board.Lanes)
                    {
                        foreach (bool plants in new[] { true, false })
                        {
                            Entity fighter = engine.GetFighterInLane(lane.Index, plants);
                            CardView shown = lane.GetCard(plants);
                            if ((fighter == null ? -1 : fighter.Id) != (shown == null ? -1 : shown.GetCardEntityId()))
                            {
                                mismatches.Add("turn " + engine.TurnNumber + " lane " + lane.Index);
                            }
                        }
                    }
                });
                // Waits for the 4-card opening hand, then requires every card's id to come from
                // the selected deck.
                Assert.True(app.RunUntil(() => board.LocalHand.GetCards().Count == 4));
                Assert.All(board.LocalHand.GetCards(), card => Assert.Contains(card.GetCardData().Id, deck));

                int played = PlayOut(app, board);
                Assert.True(engine.IsGameOver);
                // The AI played its cards too; the hero's chain quest counted only the player's plant plays.
                int plays = engine.History.GetRecords().OfType<DataBagRecord>().Count(record => record.RecordType == RecordType.PlayCard);
                Assert.True(played > 0 && plays > played);
                int progress = app.Get<QuestProgressUtils>().GetTotalQuestProgress("HQ_Penelopea_1");
                Assert.True(progress == played, progress + " of " + played + " played of " + plays);
                // The game-over summary holds the quest's state from before and after the match.
                var summary = app.Get<GameOverQuestProgressModel>();
                // Waits until the summary's new progress lists the quest; the old progress must be
                // 0 and the new progress must equal the quest total just read.
                Assert.True(app.RunUntil(() => summary.NewQuestProgress.Exists(quest => quest.QuestId == "HQ_Penelopea_1")));
                Assert.Equal((0, progress), (summary.OldQuestProgress.Find(quest => quest.QuestId == "HQ_Penelopea_1").Progress,
                    summary.NewQuestProgress.Find(quest => quest.QuestId == "HQ_Penelopea_1").Progress));
                // More than three checks show the listener compared a fully caught-up board
                // several times, so an empty mismatch list is not just the result of never
                // checking.
                Assert.True(checks > 3);
                Assert.Empty(mismatches);
            }
        }

        // A card the player cannot pay for, or a lane that is taken, is refused: the card stays in the hand and the sun is kept.
        [Fact]
        public void PlaysTheEngineRefusesLeaveTheCardInTheHand()
        {
            using (var app = new AppHost())
            {
                GameView board = StartFirstMatch(app);
                // Dismisses the tutorial message so turns can start.
                Assert.True(app.Give("TapArea"));
                int refusedCost = 0, refusedLane = 0;
                // Plays at most 10 turns and stops early once a play onto a taken lane has been
                // refused.
                for (int turn = 0; turn < 10 && refusedLane == 0; turn++)
                {
                    Assert.True(app.RunUntil(() => board.EndTurnButton.interactable));
                    int sun = board.LocalPlayer.GetSun();
                    CardView costly = board.LocalHand.GetCards().FirstOrDefault(c => c.GetCardData().IsFighter && c.GetCardData().DisplaySunCost > sun);
                    // First, not FirstOrDefault, so the test fails here if every lane is already
                    // taken.
                    LaneViewComponent free = board.Lanes.First(l => l.GetCard(true) == null);
                    if (costly != null)
                    {
                        Tap(costly);
                        Assert.True(app.Give(free.name));
                        // A short fixed wait, then the refused card must still be in the hand, the
                        // lane empty, the sun unchanged and no card left marked as dragged (-1).
                        app.RunUntil(() => false, 30);
                        Assert.Contains(costly, board.LocalHand.GetCards());
                        Assert.Null(free.GetCard(true));
                        Assert.Equal(sun, board.LocalPlayer.GetSun());
                        Assert.Equal(-1, board.LocalHand.GetDraggedCardId());
                        refusedCost++;
                    }
                    // Uses the sun read at the start of the turn; when this card lands, another
                    // fighter is tapped onto the same, now taken, lane.
                    CardView card = board.LocalHand.GetCards().FirstOrDefault(c => c.GetCardData().IsFighter && c.GetCardData().DisplaySunCost <= sun);
                    if (card != null)
                    {
                        Tap(card);
                        Assert.True(app.Give(free.name));
                        Assert.True(app.RunUntil(() => free.GetCard(true) == card));
                        CardView next = board.LocalHand.GetCards().FirstOrDefault(c => c.GetCardData().IsFighter);
                        if (next != null)
                        {
                            Tap(next);
                            Assert.True(app.Give(free.name));
                            app.RunUntil(() => false, 30);
                            Assert.Contains(next, board.LocalHand.GetCards());
                            // Assert.Same requires the lane to still hold the very first card, not
                            // the refused one.
                            Assert.Same(card, free.GetCard(true));
                            refusedLane++;
                        }
                    }
                    Assert.True(app.Give("EndTurnButton"));
                }
                // Both kinds of refusal must have occurred at least once within the turns played.
                Assert.True(refusedCost > 0 && refusedLane > 0);
            }
        }

        // Play on the map with no valid deck (the player's cards make only half a deck) says so and stays; a match whose deck is
        // not there is set up in the error state, with nothing played.
        [Fact]
        public void MatchWithoutAPlayableDeckIsNotStarted()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                // Unlike the campaign battle test, no cards are earned before the deck is ensured.
                app.Get<EnsureDeckExistsForHeroSignal>().Dispatch("Penelopea");
                app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
                bool invalid = false;
                app.Get<InvalidDeckSelectedSignal>().AddListener(() => invalid = true);
                // The campaign's first node is dispatched as if it were picked on the map; the
                // invalid-deck signal must fire and the progression screen must stay on top.
                ProgressionNode node = app.Get<ProgressionUtility>().GetProgressionNodesForProgressionName("Campaign_Plant_001")[0];
                app.Get<ShowWhatsAfterProgressionScreenSignal>().Dispatch(node);
                app.RunUntil(() => false, 30);
                Assert.True(invalid);
                Assert.Equal(ScreenName.PLANT_PROGRESSION, app.Get<ScreenLoader>().GetTopScreen().Name);

                // Bypasses the map by writing the config directly, with a deck id no provider
                // holds, then opens the versus screen.
                GameConfig config = app.Get<GameConfig>();
                config.PlayerSelectionData.HeroId = "Penelopea";
                config.PlayerSelectionData.DeckId = "NoSuchDeck";
                config.ProgressionNode = node;
                app.Get<ShowVersusScreenSignal>().Dispatch();

                // The game view is still built, but after a short wait its model is in the Error
                // state, the engine history is empty and no lanes exist.
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameView>() != null));
                app.RunUntil(() => false, 30);
                MVCSContext game = GameContext(Object.FindObjectOfType<GameView>());
                Assert.Equal(GameState.Error, game.injectionBinder.GetInstance<GameModel>().GameState);
                Assert.Empty(game.injectionBinder.GetInstance<GameEngine>().History.GetRecords());
                Assert.Empty(Object.FindObjectOfType<GameView>().Lanes);
            }
        }
    }
}
