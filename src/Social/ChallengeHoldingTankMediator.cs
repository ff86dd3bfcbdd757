/*
 * Mediator for the screen shown while a friend challenge starts. On registration it shows the
 * opponent and game metadata from the screen's challenge state, then waits for the screen
 * transition to finish. It then switches the match type and PvP model to a challenge against that
 * persona, logs and reports the start, and dispatches ShowMatchMakingSignal. The escape button and
 * a matchmaking error dismissal both dispatch ShowLandingScreenSignal.
 */
namespace BravoNor.Social
{
    using System;
    using AntFarm;
    using Application;
    using CopernicusEvents;
    using LandingScreen;
    using Engine;
    using Common;
    using Game;
    using Multiplayer.Networking;
    using PVP;
    using strange.extensions.mediation.impl;

    public class ChallengeHoldingTankMediator : Mediator
    {
        [Inject]
        public ChallengeHoldingTankView View { get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { get; set; }

        [Inject]
        public PvpModel PvpModel { get; set; }

        [Inject]
        public GameConfig GameConfig { get; set; }
        
        [Inject]
        public ShowMatchMakingSignal ShowMatchMakingSignal { get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { get; set; }
        
        [Inject]
        public MatchmakingViewDismissedAfterErrorSignal MatchmakingViewDismissedAfterErrorSignal { get; set; }
        
        [Inject]
        public MatchType MatchType { get; set; }
        
        [Inject]
        public ShowLandingScreenSignal ShowLandingScreenSignal { get; set; }

        /// <summary>
        /// Guards against a second transition-complete callback starting another challenge. It is
        /// never reset, so one mediator starts at most one challenge.
        /// </summary>
        private bool StartedMatchmaking;
        
        public override void OnRegister()
        {
            View.OnEscapeButtonTapped.AddListener(OnMatchFailed);
            
            View.GetLoadableScreen().OnScreenTransitionCompleteSignal.AddListener(HandleTransitionInComplete);
            MatchmakingViewDismissedAfterErrorSignal.AddListener(OnMatchFailed);
            
            var challengeState = this.View.GetContext().ChallengeState;
            View.SetInfoLabel("--Match Info--\n\n<b>Opponent Persona Id:</b> "+challengeState.PersonaID+
                              "\n<b>Opponent Metadata:</b> "+challengeState.GameMetadataOpponent
                              + "\n<b>Player Metadata:</b> "+challengeState.GameMetadataPlayer);
        }
        
        public override void OnRemove()
        {
            MatchmakingViewDismissedAfterErrorSignal.RemoveListener(OnMatchFailed);
        }

        private void HandleTransitionInComplete()
        {
            // Example: if the transition-complete signal fires twice, the first call sets
            // StartedMatchmaking and the second returns without doing anything.
            if (!StartedMatchmaking)
            {
                ChallengeState challengeState = View.GetContext().ChallengeState;
                this.InitiateChallenge(challengeState.PersonaID);
            }
        }
        private void InitiateChallenge(String opponentId)
        {
            // The match type, mode and opponent id are all set before ShowMatchMakingSignal, so
            // the model already holds the challenge setup when matchmaking is shown.
            MatchType.SetToPvpMatch();
            PvpModel.Mode = PvpMode.PvpChallenge;
            PvpModel.OpponentPlayerId = opponentId;

            ChannelLogger.LogDebug("PVP",$"Gonna challenge {opponentId} as {GameConfig.PlayerSelectionData.Faction} with deck {GameConfig.PlayerSelectionData.DeckId} for hero {GameConfig.PlayerSelectionData.HeroId}");
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.CreateChallengeStart);
            
            // Set before the dispatch, so a callback that arrives during the dispatch cannot start
            // matchmaking again.
            StartedMatchmaking = true;
            ShowMatchMakingSignal.Dispatch();
        }
        
        /// <summary>
        /// Shared by the escape button and the error signal, so both ways out end on the landing
        /// screen.
        /// </summary>
        private void OnMatchFailed()
        {
            ShowLandingScreenSignal.Dispatch();
        }
    }
}
