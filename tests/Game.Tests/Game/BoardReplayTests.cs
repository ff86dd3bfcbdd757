using System.Collections.Generic;
using System.Linq;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.context.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests.Game
{
    [Collection("Engine")]
    public class BoardReplayTests
    {
        private static MVCSContext StartMatch(MatchTestApp app, string nodeId, string deckId = "FTUE_Penelopea")
        {
            var config = app.Get<GameConfig>();
            config.PlayerSelectionData.PlayerId = "10";
            config.PlayerSelectionData.HeroId = "Penelopea";
            config.PlayerSelectionData.DeckId = deckId;
            config.LocalPlayerIsAI = true;
            config.ProgressionNode = new ProgressionNode("Test", 1, nodeId, 0, false);
            app.Get<ShowGameSignal>().Dispatch();
            Assert.True(app.RunUntil(() => app.Board != null));
            return (MVCSContext)app.Board.GetComponentInParent<GameContextView>().context;
        }

        private static List<int> Ids(IEnumerable<CardView> cards)
        {
            return cards.Select(card => card == null ? -1 : card.GetCardEntityId()).ToList();
        }

        [Fact]
        public void BoardShowsTheMatchEachTimeThePlayersAreAskedToMove()
        {
            using (var app = new MatchTestApp())
            {
                MVCSContext game = StartMatch(app, "Campaign_Plant_001_1");
                var engine = game.injectionBinder.GetInstance<GameEngine>();
                var model = game.injectionBinder.GetInstance<GameModel>();
                GameView board = app.Board;
                var mismatches = new List<string>();
                int checks = 0;
                game.injectionBinder.GetInstance<AnimationQueueEmptySignal>().AddListener(() =>
                {
                    if (engine.IsGameOver || game.injectionBinder.GetInstance<HistoryProcessorModel>().CurrentPositionInHistory < engine.History.GetRecords().Count)
                    {
                        return;
                    }
                    checks++;
                    foreach (bool local in new[] { true, false })
                    {
                        Entity hero = engine.Entities.GetEntityById(local ? model.LocalPlayerId : model.OpponentPlayerId);
                        PlayerViewComponent heroView = local ? board.LocalPlayer : board.OpponentPlayer;
                        HandView hand = local ? (HandView)board.LocalHand : board.OpponentHand;
                        if (!hero.GetComponent<Player>().Hand.SequenceEqual(Ids(hand.GetCards())) || heroView.GetSun() != hero.GetComponent<Player>().Sun
                            || heroView.GetHealth() != hero.GetComponent<Health>().Current)
                        {
                            mismatches.Add("turn " + engine.TurnNumber + (local ? " local" : " opponent") + " hand, sun or health");
                        }
                    }
                    foreach (LaneViewComponent lane in board.Lanes)
                    {
                        foreach (bool plants in new[] { true, false })
                        {
                            Entity fighter = engine.GetFighterInLane(lane.Index, plants);
                            if ((fighter == null ? -1 : fighter.Id) != Ids(new[] { lane.GetCard(plants) })[0])
                            {
                                mismatches.Add("turn " + engine.TurnNumber + " lane " + lane.Index);
                            }
                        }
                    }
                });

                Assert.True(app.RunUntil(() => engine.IsGameOver, 20000));
                Assert.True(checks > 5);
                Assert.Empty(mismatches);
            }
        }

        [Fact]
        public void TutorialMessageHoldsTheReplayAndTheMovesUntilItIsTapped()
        {
            using (var app = new MatchTestApp())
            {
                MVCSContext game = StartMatch(app, "FTUE_1");
                var engine = game.injectionBinder.GetInstance<GameEngine>();
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<FTUEMessageViewComponent>() != null));
                int records = engine.History.GetRecords().Count;

                app.RunUntil(() => false, 200);
                Assert.Equal(records, engine.History.GetRecords().Count);
                Assert.Equal(0, app.Board.LocalPlayer.GetSun());

                Object.FindObjectOfType<FTUEMessageViewComponent>().TapArea.OnPointerClick(new PointerEventData(EventSystem.current));
                Assert.True(app.RunUntil(() => engine.History.GetRecords().Count > records));
                Assert.Equal(1, app.Board.LocalPlayer.GetSun());
                Assert.Equal(4, app.Board.LocalHand.GetCards().Count);
                Assert.True(Object.FindObjectOfType<FTUEMessageViewComponent>() == null);
            }
        }
    

        [Fact]
        public void MatchThatCannotBeSetUpIsNotStarted()
        {
            using (var app = new MatchTestApp())
            {
                MVCSContext game = StartMatch(app, "Campaign_Plant_001_1", "NoSuchDeck");
                app.RunUntil(() => false, 30);

                Assert.Equal(GameState.Error, game.injectionBinder.GetInstance<GameModel>().GameState);
                Assert.Empty(game.injectionBinder.GetInstance<GameEngine>().History.GetRecords());
                Assert.Empty(app.Board.Lanes);
            }
        }
    }
}
