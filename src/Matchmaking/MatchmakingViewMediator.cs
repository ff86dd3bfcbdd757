/*
 * Connects the matchmaking view to the app's signals and decides how the screen closes. A small
 * state machine tracks whether the search can be cancelled. The start state and "uncancellable"
 * hold a NullCancelable, while "cancellable" holds an ActionCancellable that runs
 * HandleMatchmakingDismissed. Cancel clicks, the back button and the app pausing all cancel
 * through the current state, so only "cancellable" leads to dismissal. Each closing path
 * (dismissal, error or match made) hides the view and waits for OutroCompleteSignal before popping
 * the screen, and each outro handler removes itself when it runs.
 */
using System;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Application;

namespace BravoNor.Matchmaking
{
    public class MatchmakingViewMediator : Mediator
    {
        private const String NULL_START_STATE = "start";

        [Inject]
        public MatchmakingView View { private get; set; }
        [Inject]
        public MatchmakingErrorSignal ErrorSignal { private get; set; }
        [Inject]
        public MatchmakingCompleteSignal MatchmakingCompleteSignal { private get; set; }
        [Inject]
        public MatchmakingDismissedSignal MatchmakingDismissedSignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public ShowVersusScreenSignal ShowVersusScreenSignal { private get; set; }
        [Inject]
        public SendMatchmakingRequestSignal SendMatchmakingRequestSignal { private get; set; }
        [Inject]
        public BasicStateMachine<Cancelable> Machine { private get; set; }
        [Inject]
        public AppPauseStatusChangedSignal AppPauseChangedSignal { private get; set; }
        [Inject]
        public MatchmakingViewDismissedAfterErrorSignal MatchmakingViewDismissedAfterErrorSignal { private get; set; }
        [Inject]
        public BackButtonSignal BbSignal { private get; set; }

        public override void OnRegister()
        {
            ErrorSignal.AddListener(HandleError);
            MatchmakingCompleteSignal.AddListener(HandleMatchmakingComplete);
            View.OnSearchDialogCloseClicked.AddListener(MatchmakingSearchDialogCancelClicked);
            View.ReadySignal.AddListener(HandleViewReady);
            AppPauseChangedSignal.AddListener(AppPaused);
            BbSignal.AddListener(MatchmakingSearchDialogCancelClicked);
            BuildMatchmakingStateMachine();
        }

        private void AppPaused(bool isPaused)
        {
            if (isPaused)
                MatchmakingSearchDialogCancelClicked();
        }

        private void BuildMatchmakingStateMachine()
        {
            var nullCancelable = new NullCancelable();
            // no-op start state for cancelable chain
            Machine.Set(NULL_START_STATE, nullCancelable);

            // The third argument pairs each state with a view action: "cancellable" with
            // HideMarigold, which returns the view to the searching dialog, and "uncancellable"
            // with ShowMarigold, which shows the join-match dialog.
            Machine.Set("cancellable", new ActionCancellable(HandleMatchmakingDismissed), HideMarigold);
            Machine.Set("uncancellable", nullCancelable, ShowMarigold);
            Machine.TransitionTo(NULL_START_STATE);
        }

        private void ShowMarigold()
        {
            View.ShowMarigold();
        }

        private void HideMarigold()
        {
            View.HideMarigold();
        }

        private void MatchmakingSearchDialogCancelClicked()
        {
            // Whatever state is current handles the cancel, so the same handler serves clicks, the
            // back button and pausing without checking the phase itself.
            var cancelable = Machine.GetCurrentState(); 
            cancelable.Cancel();
        }

        public override void OnRemove()
        {
            View.OnSearchDialogCloseClicked.RemoveListener(MatchmakingSearchDialogCancelClicked);
            BbSignal.RemoveListener(MatchmakingSearchDialogCancelClicked);
            View.OutroCompleteSignal.AddListener(HandleOutroCompleteOnDismiss);
            View.ReadySignal.RemoveListener(HandleViewReady);
            ErrorSignal.RemoveListener(HandleError);
            MatchmakingCompleteSignal.RemoveListener(HandleMatchmakingComplete);
            AppPauseChangedSignal.RemoveListener(AppPaused);
            Machine.Clear();
        }

        private void HandleViewReady()
        {
            // The request is sent only once the view has shown its searching dialog, and only
            // after that does cancelling become possible.
            SendMatchmakingRequestSignal.Dispatch();
            Machine.TransitionTo("cancellable");
        }

        private void HandleMatchmakingDismissed()
        {
            MatchmakingDismissedSignal.Dispatch();
            // Returning to the start state first means a second cancel during the outro reaches
            // the NullCancelable instead of dispatching the dismissed signal again.
            Machine.TransitionTo(NULL_START_STATE);
            View.OnSearchDialogCloseClicked.RemoveListener(MatchmakingSearchDialogCancelClicked);
            View.OutroCompleteSignal.AddListener(HandleOutroCompleteOnDismiss);
            View.Hide();
        }

        private void HandleOutroCompleteOnDismiss()
        {
            View.OutroCompleteSignal.RemoveListener(HandleOutroCompleteOnDismiss);
            PopScreen();
        }

        private void PopScreen()
        {
            ScreenLoader.PopScreen();
        }

        private void HandleMatchmakingComplete()
        {
            // The versus screen is requested from the outro handler, after PopScreen has been
            // called, not immediately here.
            View.OutroCompleteSignal.AddListener(HandleOutroCompleteOnMatchMade);
            View.Hide();
        }

        private void HandleError(string message)
        {
            // The close listener is added only when an error arrives and is removed on the first
            // close, so a close click before any error does nothing here.
            View.OnErrorDialogCloseClicked.AddListener(HandleErrorDialogDismissed);
            View.ShowError(message);
        }

        private void HandleErrorDialogDismissed()
        {
            View.OnErrorDialogCloseClicked.RemoveListener(HandleErrorDialogDismissed);
            View.OutroCompleteSignal.AddListener(HandleOutroCompleteOnError);
            View.Hide();
        }

        private void HandleOutroCompleteOnError()
        {
            View.OutroCompleteSignal.RemoveListener(HandleOutroCompleteOnError);
            // The screen is popped before the after-error signal is dispatched, so its listeners
            // run after PopScreen has been called.
            PopScreen();
            MatchmakingViewDismissedAfterErrorSignal.Dispatch();
        }

        private void HandleOutroCompleteOnMatchMade()
        {
            View.OutroCompleteSignal.RemoveListener(HandleOutroCompleteOnMatchMade);
            PopScreen();
            ShowVersusScreenSignal.Dispatch();
        }
    }
}
