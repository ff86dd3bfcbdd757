/*
 * Connects one CrazyDaveView to the shared Crazy Dave signals. The view's intro, outro and input
 * signals are forwarded outward, and show, message and hide requests are forwarded into the view.
 * OnRemove removes exactly the listeners that OnRegister added, using the same method groups, so a
 * removed view stops receiving requests. When WaitForCutoutClicked is set, hide requests are
 * ignored until a scrim-hole click arrives. That click hides the view immediately, even if no hide
 * request was made.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class CrazyDaveViewMediator : Mediator
    {
        /// <summary>
        /// Set by the first scrim-hole click and never cleared here, so after that click every hide
        /// request goes through.
        /// </summary>
        private bool AllCriteriaToHideMet;

        [Inject]
        public CrazyDaveView View { private get; set; }

        [Inject]
        public CrazyDaveIntroCompleteSignal IntroCompleteSignal { private get; set; }

        [Inject]
        public CrazyDaveOutroCompleteSignal OutroCompleteSignal { private get; set; }

        [Inject]
        public ShowCrazyDaveMessageSignal ShowMessageSignal { private get; set; }

        [Inject]
        public ShowCrazyDaveSignal ShowSignal { private get; set; }

        [Inject]
        public HideCrazyDaveSignal HideSignal { private get; set; }

        [Inject]
        public CrazyDaveTappedSignal TappedSignal { private get; set; }

        [Inject]
        public ScrimHoleObjectClickedSignal ScrimHoleObjectClickedSignal { private get; set; }

        public override void OnRegister()
        {
            View.IntroCompleteSignal.AddListener(IntroCompleteSignal.Dispatch);
            View.OutroCompleteSignal.AddListener(OutroCompleteSignal.Dispatch);
            View.InputReceivedSignal.AddListener(TappedSignal.Dispatch);

            ShowSignal.AddListener(View.Show);
            HideSignal.AddListener(HandleHideSignalReceived);
            ShowMessageSignal.AddListener(View.ShowMessage);
            ScrimHoleObjectClickedSignal.AddListener(HandleScrimHoleObjectClickedSignalReceived);
        }

        public override void OnRemove()
        {
            View.IntroCompleteSignal.RemoveListener(IntroCompleteSignal.Dispatch);
            View.OutroCompleteSignal.RemoveListener(OutroCompleteSignal.Dispatch);
            View.InputReceivedSignal.RemoveListener(TappedSignal.Dispatch);

            ShowSignal.RemoveListener(View.Show);
            HideSignal.RemoveListener(HandleHideSignalReceived);
            ShowMessageSignal.RemoveListener(View.ShowMessage);
            ScrimHoleObjectClickedSignal.RemoveListener(HandleScrimHoleObjectClickedSignalReceived);
        }

        private void HandleHideSignalReceived()
        {
            HandleHide();
        }

        private void HandleScrimHoleObjectClickedSignalReceived()
        {
            AllCriteriaToHideMet = true;
            HandleHide();
        }

        private void HandleHide()
        {
            // A hide passes when the view does not wait for the cutout, or when the cutout has
            // already been clicked.
            if (AllCriteriaToHideMet || !View.WaitForCutoutClicked)
            {
                View.Hide();
            }
        }
    }
}
