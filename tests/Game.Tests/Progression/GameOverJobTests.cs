using System.Linq;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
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
                int silver = StartFirstBattle(app);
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
                // As the roll-up screen's continue does (that screen's prefab is not shipped).
                app.Get<GameOverFlowCoordinator>().HandleQuestRollupDone();
                Assert.True(app.RunUntil(() => app.Get<GameConfig>().ProgressionNode.NodeId == "Campaign_Plant_001_2"
                    && app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
            }
        }

        // A lost battle earns nothing and stays unwon; after the roll-up the same battle is played again.
        [Fact]
        public void LostBattleEarnsNothingAndIsPlayedAgain()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                int silver = StartFirstBattle(app);
                GameContextView lost = Object.FindObjectOfType<GameContextView>();
                app.EndMatch(false);
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameWonLossView>()?.ResultText.text == "You lost"));
                Assert.True(app.Give("ContinueButton"));
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == "QuestRollupScreen"));
                Assert.Null(Object.FindObjectOfType<GameOverRewardsView>());
                Assert.Equal(silver, app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetAvailableSilver());
                Assert.Equal(0, app.Get<PvEProgressTracker>().GetWins(101, 0));

                app.Get<GameOverFlowCoordinator>().HandleQuestRollupDone();
                Assert.True(app.RunUntil(() => Object.FindObjectsOfType<GameContextView>().Any(view => view != lost)));
                Assert.True(app.RunUntil(() => lost == null));
                Assert.Equal("Campaign_Plant_001_1", app.Get<GameConfig>().ProgressionNode.NodeId);
            }
        }

        // Play on the plant campaign's map, with a deck; answers the silver held when the battle starts.
        private static int StartFirstBattle(AppHost app)
        {
            app.GiveDeck("Penelopea");
            app.Get<ShowProgressionScreenSignal>().Dispatch(FactionType.Plants);
            Assert.True(app.RunUntil(() => GameObject.Find("Campaign_Plant_001_1") != null));
            // As the Play button's art does.
            Object.FindObjectOfType<ProgressionScreenView>().HandlePlayPressed();
            Assert.True(app.RunUntil(() => Object.FindObjectOfType<GameContextView>() != null));
            return app.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetAvailableSilver();
        }
    }
}
