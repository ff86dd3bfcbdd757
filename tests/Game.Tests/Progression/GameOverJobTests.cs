using System.Linq;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using Game.Tests.CopernicusEvents;
using Lanronix.Copernicus;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class GameOverJobTests
    {
        // A campaign battle started from the map is won: the result screen, its silver collected, the quest roll-up, then
        // the next battle.
        [Fact]
        public void WonBattleShowsResultAndRewardsThenPlaysTheNextBattle()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                int silver = app.StartFirstBattle();
                app.EndMatch(true);
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameWonLossView>()?.ResultText.text == "You won!"));
                Assert.True(app.Give("ContinueButton"));
                GameOverRewardsView rewards = null;
                Assert.True(app.RunUntil(() => (rewards = Object.FindObjectOfType<GameOverRewardsView>()) != null));
                Assert.Equal("+50", rewards.RewardsText.text);
                Assert.Equal(silver + 50, app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetAvailableSilver());
                Assert.Equal(1, app.Get<PvEProgressTracker>().GetWins(101, 0));

                Assert.True(app.Give("CollectButton"));
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == "QuestRollupScreen"));
                Assert.True(app.Give("ContinueButton"));
                Assert.True(app.RunUntil(() => app.Get<GameConfig>().ProgressionNode.NodeId == "Campaign_Plant_001_2"
                    && app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
                Assert.Empty(app.Exceptions);
            }
        }

        // A battle the player concedes (as the settings screen's concede button does on Yes) is lost: it earns nothing and
        // stays unwon; after the roll-up the same battle is played again. The match reports its start and its end.
        [Fact]
        public void ConcededBattleIsLostEarnsNothingAndIsPlayedAgain()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                int silver = app.StartFirstBattle();
                GameContextView lost = Object.FindObjectOfType<GameContextView>();
                GameView board = null;
                Assert.True(app.RunUntil(() => (board = Object.FindObjectOfType<GameView>()) != null && board.EndTurnButton.interactable));
                CopernicusMetric start = TelemetryTests.Delivered(app).Single(m => m.MetricsType == "Transition" && (string)m.Payload["Event"] == "Finish");
                Assert.Equal(("GameStart", "Campaign_Plant_001_1"), (start.Payload["EndingScreen"], start.Payload["Type"]));
                app.Get<ConcedForPlayerSignal>().Dispatch();
                Assert.True(app.RunUntil(() => board.ResultText.text == GameOverRecordProcessor.LOST_TEXT));
                Assert.Equal(GameState.Over, ((GameContext)lost.context).injectionBinder.GetInstance<GameModel>().GameState);
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameWonLossView>()?.ResultText.text == "You lost"));
                Assert.True(app.Give("ContinueButton"));
                CopernicusMetric end = TelemetryTests.Delivered(app).Single(m => m.MetricsType == "Gameplay_PvE");
                Assert.Equal(("Penelopea", "Campaign_Plant_001_1", "Lost"), (end.Payload["HeroUsed"], end.Payload["NodeID"], end.Payload["EndOfGameStateString"]));
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == "QuestRollupScreen"));
                Assert.Null(Object.FindObjectOfType<GameOverRewardsView>());
                Assert.Equal(silver, app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetAvailableSilver());
                Assert.Equal(0, app.Get<PvEProgressTracker>().GetWins(101, 0));

                Assert.True(app.Give("ContinueButton"));
                Assert.True(app.RunUntil(() => Object.FindObjectsOfType<GameContextView>().Any(view => view != lost)));
                Assert.True(app.RunUntil(() => lost == null));
                Assert.Equal("Campaign_Plant_001_1", app.Get<GameConfig>().ProgressionNode.NodeId);
            }
        }

        // Rewards holding a pack (in this build only a cheats build's fake rank-up and tier-up rewards hold one) show the pack
        // screen; its continue plays the screen's outro, and the rewards go on to their end.
        [Fact]
        public void PackRewardsScreenGoesOnAfterItsOutro()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                bool finished = false;
                var rewards = new Rewards { Packs = { new UnopenedBoosterPack { PackTypeId = "Premium" } } };
                app.Get<RewardsCoordinator>().Start(rewards, "GAMEOVER_REWARD_TITLE_FOR_WIN", () => finished = true);
                GameOverPackRewardsView packs = app.Shown<GameOverPackRewardsView>("GameOverPackRewards");
                app.RunUntil(() => false, 3);
                Assert.False(finished);
                // As the continue button's art does.
                packs.HandleContinueTapped();
                Assert.True(app.RunUntil(() => finished));
            }
        }
    }
}
