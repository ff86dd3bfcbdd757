/*
 * Relays the box's dismissal to the hide signal and passes along the parameters the view was
 * given.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class GenericErrorMessageBoxViewMediator : Mediator
    {
        [Inject]
        public GenericErrorMessageBoxView View { private get; set; }

        [Inject]
        public HideGenericErrorMessageSignal HideGenericErrorMessageSignal { private get; set; }

        public override void OnRegister()
        {
            // AddOnce makes a second OK click do nothing. OnRemove drops the listener if the box
            // goes away before any click.
            View.DismissedSignal.AddOnce(HandleDismissed);
        }

        public override void OnRemove()
        {
            View.DismissedSignal.RemoveListener(HandleDismissed);
        }

        private void HandleDismissed()
        {
            HideGenericErrorMessageSignal.Dispatch(View.Parameters);
        }
    }
}
