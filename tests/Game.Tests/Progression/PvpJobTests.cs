using BravoNor;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using UnityEngine;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class PvpJobTests
    {
        // From the landing screen, the PvP screen shows the rank; with a mode and a faction with a valid deck, Play searches
        // for a match (its start pinging the server), and the match made leads through the versus screen (both players
        // and heroes) into the game against the opponent found, joined on the server.
        [Fact]
        public void ChosenModeAndFactionFindAMatchAndStartIt()
        {
            using (var app = AppHost.StartReturningPlayer())
            {
                string deckId = app.GiveDeck("CptBrainz");
                lock (app.Server.Player)
                {
                    app.Server.Player.Pvp["Rank"] = 6;
                }
                app.Get<PvpDataService>().UpdatePvpData(new BravoNor.Engine.Dtos.PvpData { Rank = 6, Stars = 2 });
                PvpModeSelectView view = app.OpenPvpScreen();
                Assert.True(app.RunUntil(() => view.Profile.ProfileView != null && view.Profile.ProfileView.RankText.text == "6"));
                Assert.False(view.PlayButton.interactable);

                Assert.True(app.Give("RankedButton"));
                Assert.True(app.Give("ZombieButton"));
                Assert.True(view.PlayButton.interactable);
                PingStats ping = null;
                app.Get<PingStatsSignal>().AddListener(stats => ping = stats);
                Assert.True(app.Give("PlayButton"));
                MatchmakingView matchmaking = null;
                Assert.True(app.RunUntil(() => (matchmaking = Object.FindObjectOfType<MatchmakingView>()) != null));
                PvpModel model = app.Get<PvpModel>();
                Assert.True(app.RunUntil(() => model.OpponentSelectionData != null));
                Assert.Equal(FactionType.Plants, model.OpponentSelectionData.Faction);
                Assert.Equal(deckId, model.PlayerSelectionData.DeckId);
                Assert.True(app.RunUntil(() => ping != null));
                Assert.True(ping.Stats.ContainsKey(PingStats.PINGTIME_KEY) && ping.Stats.ContainsKey("PvPSessionID"));

                // The versus screen, made when the PvP screen loaded, shows both players and heroes once it has come in.
                BravoNor.VersusScreen.VersusScreenView versus = Object.FindObjectOfType<BravoNor.VersusScreen.VersusScreenView>();
                string[] shown = null;
                versus.GetComponent<AnimatedScreenTransitionView>().OnIntroCompleteSignal.AddListener(() => shown = new[] {
                    versus.ZombiePlayerName.text, versus.ZombieHeroName.text, versus.PlantPlayerName.text, versus.PlantHeroName.text });
                bool joined = false;
                app.Get<PvpGameInitSuccessSignal>().AddListener(() => joined = true);
                Assert.True(app.RunUntil(() => joined && app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
                Assert.Equal(PvpMode.Ranked, model.Mode);
                Assert.Equal(new[] { "Sunflower", "Captain Brainz", "MatchmakingOpponent", "Penelopea" }, shown);

                // The ranked match won: the result, its silver, then the star earned on the stars screen.
                app.EndMatch(true);
                Assert.True(app.Give("ContinueButton"));
                Assert.True(app.Give("CollectButton"));
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<BravoNor.GameOver.StarRewardsScreenView>() != null));
                Assert.Equal(3, app.Get<PvpDataService>().GetPvpData().Stars);
            }
        }

        // Back (the device's back key, Escape, read by the first scene's back-button object) during the search cancels it
        // once, even when pressed again in the outro, and gives the ticket up; a key held as the app starts is no press, so
        // its release does nothing. A challenge to an unknown player ends in the server error message.
        [Fact]
        public void SearchCanBeCancelledAndChallengeErrorsAreShown()
        {
            Input.SetKey(KeyCode.Escape, true);
            EngineLoop.RunFrame();
            using (var app = AppHost.StartReturningPlayer(() => new GameObject("AndroidBackButton").AddComponent<AndroidBackButtonView>(), true))
            {
                app.GiveDeck("Penelopea");
                app.OpenPvpScreen();
                Input.SetKey(KeyCode.Escape, false);
                Assert.True(app.Give("CasualButton"));
                Assert.True(app.Give("PlantButton"));
                Assert.True(app.Give("PlayButton"));
                PvpModel model = app.Get<PvpModel>();
                MatchmakingView matchmaking = null;
                Assert.True(app.RunUntil(() => (matchmaking = Object.FindObjectOfType<MatchmakingView>()) != null && model.MatchmakingTicket != null));
                int dismissed = 0;
                app.Get<MatchmakingDismissedSignal>().AddListener(() => dismissed++);
                PressBack();
                Assert.False(model.IsCurrentlyMatchmaking);
                PressBack();
                Assert.Equal(1, dismissed);
                Assert.True(app.RunUntil(() => Object.FindObjectOfType<MatchmakingView>() == null));
                app.RunUntil(() => false, 60);
                Assert.Null(model.OpponentSelectionData);
                Assert.Equal(ScreenName.PVP_MODE_SELECT, app.Get<ScreenLoader>().GetTopScreen()?.Name);

                // As the challenge holding tank does.
                model.Mode = PvpMode.PvpChallenge;
                model.OpponentPlayerId = "nobody";
                app.Get<ShowMatchMakingSignal>().Dispatch();
                Assert.True(app.RunUntil(() => (matchmaking = Object.FindObjectOfType<MatchmakingView>()) != null));
                Assert.True(app.RunUntil(() => matchmaking.ErrorDialog.Label.text == "Could not find a match right now. Please try again later."));
            }
        }

        private static void PressBack()
        {
            Input.SetKey(KeyCode.Escape, true);
            EngineLoop.RunFrame();
            Input.SetKey(KeyCode.Escape, false);
            EngineLoop.RunFrame();
        }
    }
}
