using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Progression;
using UnityEngine;
using Component = UnityEngine.Component;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.context.impl;
using Xunit;

namespace Game.Tests.Game
{
    [Collection("Engine")]
    public class MatchJobTests
    {
        private static void Tap(Component component)
        {
            component.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current));
        }

        [Fact]
        public void FtueMatchIsSetUpPlayedThroughTheBoardAndFinished()
        {
            using (var app = new MatchTestApp())
            {
                var config = app.Get<GameConfig>();
                config.PlayerSelectionData.PlayerId = "10";
                config.ProgressionNode = new ProgressionNode("FTUE", 1, "FTUE_1", 0, false);
                app.Get<ShowGameSignal>().Dispatch();

                Assert.True(app.RunUntil(() => Object.FindObjectOfType<FTUEMessageViewComponent>() != null));
                GameView board = app.Board;
                Assert.True(app.RunUntil(() => board.LocalHand.GetCards().Count == 4 && board.OpponentHand.GetCards().Count == 4));
                Assert.Equal(5, board.Lanes.Count);
                Assert.Equal(4, board.LocalHand.GetCards().Count);
                Assert.Equal(4, board.OpponentHand.GetCards().Count);
                Tap(Object.FindObjectOfType<FTUEMessageViewComponent>().TapArea);

                GameModel model = null;
                int played = 0;
                for (int step = 0; step < 200 && (model == null || model.GameState != GameState.Over); step++)
                {
                    Assert.True(app.RunUntil(() => board.EndTurnButton.interactable || !string.IsNullOrEmpty(board.GetResult())));
                    model = ((strange.extensions.context.impl.MVCSContext)board.GetComponentInParent<GameContextView>().context).injectionBinder.GetInstance<GameModel>();
                    if (!string.IsNullOrEmpty(board.GetResult()))
                    {
                        break;
                    }
                    CardView card = board.LocalHand.GetCards().FirstOrDefault(c => c.GetCardData().IsFighter
                        && c.GetCardData().DisplaySunCost <= board.LocalPlayer.GetSun());
                    LaneViewComponent lane = board.Lanes.FirstOrDefault(l => l.GetCard(true) == null);
                    if (card != null && lane != null)
                    {
                        int sun = board.LocalPlayer.GetSun();
                        Tap((Component)card);
                        Tap(lane);
                        Assert.True(app.RunUntil(() => lane.GetCard(true) == card));
                        Assert.DoesNotContain(card, board.LocalHand.GetCards());
                        Assert.Equal(sun - card.GetCardData().DisplaySunCost, board.LocalPlayer.GetSun());
                        played++;
                    }
                    Tap(board.EndTurnButton);
                    EngineLoop.RunFrame();
                }
                Assert.Equal(GameState.Over, model.GameState);
                Assert.True(played > 0);
                Assert.Contains(board.GetResult(), new[] { GameOverRecordProcessor.WON_TEXT, GameOverRecordProcessor.LOST_TEXT });
                Assert.True(board.LocalPlayer.GetHealth() <= 0 || board.OpponentPlayer.GetHealth() <= 0);
            }
        }
    

        [Fact]
        public void CampaignMatchStartsFromTheVersusSignalWithTheChosenDeckAndEnds()
        {
            using (var app = new MatchTestApp())
            {
                var config = app.Get<GameConfig>();
                config.PlayerSelectionData.PlayerId = "10";
                config.PlayerSelectionData.HeroId = "GreenShadow";
                config.PlayerSelectionData.DeckId = "MyDeck";
                config.LocalPlayerIsAI = true;
                config.ProgressionNode = new ProgressionNode("Campaign_Plant_001", 2, "Campaign_Plant_001_1", 0, false);
                var deck = new DeckData { DeckName = "MyDeck" };
                deck.MainDeckCardIds.AddRange(Enumerable.Repeat(13, 20).Concat(Enumerable.Repeat(10, 20)));
                app.Get<ConfigurableDeckDataService>().SetDeck("MyDeck", deck);
                bool? localPlayerWon = null;
                app.Get<ShowVersusScreenSignal>().Dispatch();

                Assert.True(app.RunUntil(() => app.Board != null && app.Board.LocalHand.GetCards().Count == 4));
                var gameContext = (MVCSContext)app.Board.GetComponentInParent<GameContextView>().context;
                gameContext.injectionBinder.GetInstance<GameOverSignal>().AddListener(won => localPlayerWon = won);
                Assert.All(app.Board.LocalHand.GetCards(), card => Assert.Contains(card.GetCardData().Id, new[] { 10, 13 }));

                Assert.True(app.RunUntil(() => localPlayerWon.HasValue, 20000));
                Assert.Equal(localPlayerWon.Value ? GameOverRecordProcessor.WON_TEXT : GameOverRecordProcessor.LOST_TEXT, app.Board.GetResult());
                Assert.Equal(GameState.Over, gameContext.injectionBinder.GetInstance<GameModel>().GameState);
            }
        }
    }
}
