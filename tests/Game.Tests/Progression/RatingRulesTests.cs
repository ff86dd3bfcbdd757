using BravoNor;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.Progression;
using BravoNor.PVP;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class RatingRulesTests
    {
        // PvE Elo (a new player starts at 1000): K is 150 up to the provisional period's last game and 70 after it; the AI's rating is the node's plus
        // the bonus of the difficulty band the daily defeats pick (3 defeats: -100).
        [Fact]
        public void PveEloMovesByKTimesScoreAgainstTheNodesRating()
        {
            using (var app = StartedApp())
            {
                UserService user = app.Get<UserService>();
                app.Get<GameConfig>().ProgressionNode = app.Get<ProgressionUtility>().GetCurrentPlantProgressionNode();
                app.Get<UpdateEloSignal>().Dispatch(MatchResult.Win);
                Assert.Equal(1075, user.GetTagValue(UserTag.EloPve));

                user.Tag(UserTag.CompletedCampaignGames, 44);
                user.Tag(UserTag.DailyDefeats, 3);
                app.Get<UpdateEloSignal>().Dispatch(MatchResult.Loss);
                // Against 900 at 1075, the expected score is 0.73: 70 * -0.73 = -51.
                Assert.Equal(1024, user.GetTagValue(UserTag.EloPve));
            }
        }

        // Ranked: a win earns the tier's star, a third win in a row a streak star in tiers that give one; stars past a
        // full rank carry into the next rank with its rewards, and entering a tier gives the tier's; a loss takes the
        // tier's stars but never below zero, nor a rank.
        [Fact]
        public void RankedResultsMoveStarsRanksAndTiers()
        {
            using (var app = StartedApp())
            {
                app.Get<MatchType>().SetToPvpMatch();
                app.Get<PvpModel>().Mode = PvpMode.Ranked;
                PvpDataService standing = app.Get<PvpDataService>();
                PvpRewardsService rewards = app.Get<PvpRewardsService>();
                UpdateEloSignal update = app.Get<UpdateEloSignal>();

                update.Dispatch(MatchResult.Win);
                Assert.Equal((0, 1, 0), Of(standing.GetPvpData()));
                Assert.Null(rewards.RankUpRewards);

                app.Get<LocalDataProvider>().GetLocalData().ConsecutivePvpWins = 2;
                standing.UpdatePvpData(new PvpData { Rank = 4, Stars = 2 });
                update.Dispatch(MatchResult.Win);
                Assert.Equal((5, 1, 1), Of(standing.GetPvpData()));
                Assert.Equal(75, rewards.RankUpRewards.Silver);
                Assert.Equal(20, rewards.TierUpRewards.Gems);

                update.Dispatch(MatchResult.Loss);
                update.Dispatch(MatchResult.Loss);
                Assert.Equal((5, 0, 1), Of(standing.GetPvpData()));
                Assert.Null(rewards.TierUpRewards);

                app.Get<PvpModel>().Mode = PvpMode.Casual;
                update.Dispatch(MatchResult.Loss);
                update.Dispatch(MatchResult.Win);
                Assert.Equal((5, 0, 1), Of(standing.GetPvpData()));
            }
        }

        // Rewards: a battle's silver comes with its first win only, a later win tells all its silver is earned; a PvP
        // win gives silver each time; losses give nothing.
        [Fact]
        public void MatchRewardsFollowTheResultAndTheBattlesRecord()
        {
            using (var app = StartedApp())
            {
                GameOverRewardsGenerator generator = app.Get<GameOverRewardsGenerator>();
                ProgressionNode node = app.Get<ProgressionUtility>().GetCurrentPlantProgressionNode();
                app.Get<GameConfig>().ProgressionNode = node;
                var pveWin = new GameOverCoordinationRequest { WonGame = true, WasPveGame = true };

                Assert.Equal(50, generator.GenerateRewards(pveWin).Silver);
                Assert.False(generator.GenerateRewards(new GameOverCoordinationRequest { WasPveGame = true }).HasRewards());
                app.Get<PvEProgressTracker>().RecordWin(node.ProgressionId, node.NodeIndex);
                Rewards again = generator.GenerateRewards(pveWin);
                Assert.False(again.HasSilver());
                Assert.True(again.MaxSilverAcquired);
                Assert.Equal(10, generator.GenerateRewards(new GameOverCoordinationRequest { WonGame = true }).Silver);
            }
        }

        // The app started for a new player, its start-up steps done.
        private static AppHost StartedApp()
        {
            var app = new AppHost();
            app.RunUntil(() => app.Get<BravoNor.Common.ScreenLoader>().GetTopScreen() != null);
            return app;
        }

        private static (int, int, int) Of(PvpData data)
        {
            return (data.Rank, data.Stars, data.StreakStars);
        }
    }
}
