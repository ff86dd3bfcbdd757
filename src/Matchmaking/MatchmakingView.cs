/*
 * Owns the matchmaking screen's background and its three dialogs and keeps one of them as
 * CurrentDialog. Start shows the background and the searching dialog, then raises ReadySignal.
 * ShowError and the Marigold methods swap dialogs by hiding the current one and showing the next.
 * Hide plays the outro of the current dialog and the background, and OutroCompleteSignal fires
 * once that dialog reports OnComplete.
 */
using BravoNor.Common;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingView : View
    {
        public MatchmakingBackground Background;
        public GameDialogView SearchingDialog;
        public GameDialogView ErrorDialog;
        public GameDialogView JoinMatchDialog;
        public readonly Signal ReadySignal = new Signal();
        public readonly Signal OutroCompleteSignal = new Signal();
        public readonly Signal OnSearchDialogCloseClicked = new Signal();
        public readonly Signal OnErrorDialogCloseClicked = new Signal();

        private GameDialogView CurrentDialog;

        protected override void Start()
        {
            base.Start();
            AddDialogListeners();
            Background.Show();
            CurrentDialog = SearchingDialog;
            CurrentDialog.Show();
            ReadySignal.Dispatch();
        }

        private void AddDialogListeners()
        {
            // The dialogs' close clicks are re-raised as view-level signals, so listeners attach
            // to the view rather than to each dialog.
            SearchingDialog.OnCloseClicked.AddListener(OnSearchDialogCloseClicked.Dispatch);
            ErrorDialog.OnCloseClicked.AddListener(OnErrorDialogCloseClicked.Dispatch);
        }

        public void ShowError(string message)
        {
            ErrorDialog.SetText(message);
            CurrentDialog.Hide();
            CurrentDialog = ErrorDialog;
            // The error dialog waits for its TransitionDelay (0.3 seconds by default) before
            // showing, so it appears after the previous dialog has begun hiding.
            CurrentDialog.Show(ErrorDialog.TransitionDelay);
        }

        public void Hide()
        {
            CurrentDialog.OnComplete.AddListener(HandleDialogDismissed);
            CurrentDialog.Hide();
            Background.Hide();
        }

        private void HandleDialogDismissed()
        {
            OutroCompleteSignal.Dispatch();
        }

        public void ShowMarigold()
        {
            ShowDialog(JoinMatchDialog);
        }

        public void HideMarigold()
        {
            ShowDialog(SearchingDialog);
        }

        private void ShowDialog(GameDialogView dialog)
        {
            // Asking for the dialog that is already current does nothing, so repeated Marigold
            // calls don't replay sounds or animations.
            if (dialog != CurrentDialog)
            {
                CurrentDialog.Hide();
                CurrentDialog = dialog;
                CurrentDialog.Show();
            }
        }
    }
}
