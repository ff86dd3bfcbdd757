using System;
using BravoNor;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Progression
{
    [Collection("Engine")]
    public class PvpJobTests
    {
        // The PvP screen shows the rank; with a mode and a faction with a valid deck, Play searches for a match (its
        // start pinging the server), and the match made leads through the versus screen into the game against the
        // opponent found.
        [Fact]
        public void ChosenModeAndFactionFindAMatchAndStartIt()
        {
            using (var app = ProgressionJobContext.Create())
            {
                string deckId = app.GiveDeck("CptBrainz");
                app.Get<PvpDataService>().UpdatePvpData(new BravoNor.Engine.Dtos.PvpData { Rank = 6, Stars = 2 });
                PvpModeSelectView view = BuildModeSelectScreen();
                Assert.True(app.RunUntil(() => view.Profile.ProfileView != null && view.Profile.ProfileView.RankText.text == "6"));
                Assert.False(view.PlayButton.interactable);

                view.ModeNavigation.RankedButton.onClick.Invoke();
                view.FactionSelect.ZombieButton.onClick.Invoke();
                Assert.True(view.PlayButton.interactable);
                PingStats ping = null;
                app.Get<PingStatsSignal>().AddListener(stats => ping = stats);
                view.PlayButton.onClick.Invoke();
                MatchmakingView matchmaking = null;
                Assert.True(app.RunUntil(() => (matchmaking = UnityEngine.Object.FindObjectOfType<MatchmakingView>()) != null));
                PvpModel model = app.Get<PvpModel>();
                Assert.True(app.RunUntil(() => model.OpponentSelectionData != null));
                Assert.Equal(FactionType.Plants, model.OpponentSelectionData.Faction);
                Assert.Equal(deckId, model.PlayerSelectionData.DeckId);
                Assert.True(app.RunUntil(() => ping != null));
                Assert.True(ping.Stats.ContainsKey(PingStats.PINGTIME_KEY) && ping.Stats.ContainsKey("PvPSessionID"));

                FinishOutro(app, matchmaking.JoinMatchDialog);
                Assert.True(app.RunUntil(() => app.Get<ScreenLoader>().GetTopScreen()?.Name == ShowGameCommand.GAME_SCREEN_NAME));
                Assert.Equal(PvpMode.Ranked, model.Mode);
            }
        }

        // Back during the search cancels it and gives the ticket up; a challenge to an unknown player ends in the
        // server error message; the game of a made match is joined.
        [Fact]
        public void SearchCanBeCancelledChallengeErrorsAreShownAndMatchedGamesJoined()
        {
            using (var app = ProgressionJobContext.Create())
            {
                PvpModel model = app.Get<PvpModel>();
                app.Get<MatchType>().SetToPvpMatch();
                model.Mode = PvpMode.Casual;
                app.Get<ShowMatchMakingSignal>().Dispatch();
                MatchmakingView matchmaking = null;
                Assert.True(app.RunUntil(() => (matchmaking = UnityEngine.Object.FindObjectOfType<MatchmakingView>()) != null && model.MatchmakingTicket != null));
                app.Get<BackButtonSignal>().Dispatch();
                Assert.False(model.IsCurrentlyMatchmaking);
                FinishOutro(app, matchmaking.SearchingDialog);
                Assert.True(app.RunUntil(() => UnityEngine.Object.FindObjectOfType<MatchmakingView>() == null));
                app.RunUntil(() => false, 60);
                Assert.Null(model.OpponentSelectionData);

                model.Mode = PvpMode.PvpChallenge;
                model.OpponentPlayerId = "nobody";
                app.Get<ShowMatchMakingSignal>().Dispatch();
                Assert.True(app.RunUntil(() => (matchmaking = UnityEngine.Object.FindObjectOfType<MatchmakingView>()) != null));
                string shown = null;
                app.Get<MatchmakingErrorSignal>().AddListener(message => shown = message);
                // The dialog's text is part of its own prefab.
                matchmaking.ErrorDialog.Label = matchmaking.ErrorDialog.gameObject.AddComponent<TextMeshProUGUI>();
                Assert.True(app.RunUntil(() => shown != null));
                Assert.Equal(app.Get<BravoNor.Utilities.LocalizationMapper>().TranslateString(GameErrorMessageFactory.MATCHMAKING_SERVER_ERROR_KEY), shown);

                model.Mode = PvpMode.Casual;
                app.Get<IMatchmakingClient>().FindMatchAsync();
                Assert.True(app.RunUntil(() => model.OpponentSelectionData != null));
                bool joined = false;
                app.Get<PvpGameInitSuccessSignal>().AddListener(() => joined = true);
                app.Get<PvpGameInitializer>().InitializeGame();
                Assert.True(app.RunUntil(() => joined));
            }
        }

        // The animator's exit state played through, as the engine runs a dialog's outro.
        private static void FinishOutro(ProgressionJobContext app, GameDialogView dialog)
        {
            Animator animator = dialog.GetComponent<Animator>();
            app.RunUntil(() => false, 2);
            animator.Play(AnimatorStates.ExitState.Id);
            app.RunUntil(() => false, 2);
            animator.Play(AnimatorStates.IdleState.Id);
            app.RunUntil(() => false, 3);
        }

        // The PvP screen's parts as its prefab holds them, woken under the app's root.
        private static PvpModeSelectView BuildModeSelectScreen()
        {
            var root = new GameObject("PvpModeSelect");
            root.SetActive(false);
            PvpModeSelectView view = root.AddComponent<PvpModeSelectView>();
            view.ModeNavigation = Part<PvpModeNavigationView>(root);
            view.ModeNavigation.CasualButton = Part<Button>(view.ModeNavigation.gameObject, typeof(Animator));
            view.ModeNavigation.RankedButton = Part<Button>(view.ModeNavigation.gameObject, typeof(Animator));
            view.ModeNavigation.ChooseModeHint = Part<ChooseModeHint>(view.ModeNavigation.gameObject, typeof(Animator));
            view.FactionSelect = Part<PvpFactionSelectView>(root, typeof(Animator));
            view.FactionSelect.PlantButton = Part<Button>(view.FactionSelect.gameObject, typeof(Animator));
            view.FactionSelect.ZombieButton = Part<Button>(view.FactionSelect.gameObject, typeof(Animator));
            view.FactionSelect.PlantWidget = Part<PvpModeDeckWidgetContainer>(view.FactionSelect.gameObject);
            view.FactionSelect.ZombieWidget = Part<PvpModeDeckWidgetContainer>(view.FactionSelect.gameObject);
            view.FactionSelect.PlantWidget.WidgetAttachPoint = view.FactionSelect.PlantWidget.gameObject;
            view.FactionSelect.ZombieWidget.WidgetAttachPoint = view.FactionSelect.ZombieWidget.gameObject;
            view.Profile = Part<PvpProfileInstantiatingView>(root);
            view.PlayButton = Part<Button>(root);
            root.transform.SetParent(GameObject.Find("ApplicationRoot").transform, false);
            root.SetActive(true);
            return view;
        }

        private static T Part<T>(GameObject parent, params Type[] with) where T : UnityEngine.Component
        {
            var part = new GameObject(typeof(T).Name);
            part.transform.SetParent(parent.transform, false);
            foreach (Type type in with)
            {
                part.AddComponent(type);
            }
            return part.AddComponent<T>();
        }
    }
}
