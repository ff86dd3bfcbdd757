/*
 * Mediator for the minimize-app confirmation. Yes, no and the close button all just close the view
 * at once; the answer triggers no other action here. Every listener added in OnRegister is removed
 * in OnRemove.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    public class ConfirmMinimizeAppMediator : Mediator
    {
        [Inject]
        public ConfirmMinimizeAppView View { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            View.OnYesPressedSignal.AddListener(HandleYesPressed);
            View.OnNoPressedSignal.AddListener(HandleNoPressed);
            View.OnCloseButtonClickedSignal.AddListener(HandleNoPressed);
        }
        
        public override void OnRemove()
        {
            base.OnRemove();
            
            View.OnYesPressedSignal.RemoveListener(HandleYesPressed);
            View.OnNoPressedSignal.RemoveListener(HandleNoPressed);
            View.OnCloseButtonClickedSignal.RemoveListener(HandleNoPressed);
        }

        private void HandleYesPressed()
        {
            View.CloseImmediately();
        }

        private void HandleNoPressed()
        {
            View.CloseImmediately();
        }
    }
}
