/*
 * Relays the shared FatalErrorSignal to the view. The listener is attached on registration and
 * detached on removal, so a removed view is no longer called when a fatal error is dispatched.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Application
{
    public class ApplicationErrorViewMediator : Mediator
    {
        [Inject] public ApplicationErrorView View { private get; set; }
        [Inject] public FatalErrorSignal ErrorSignal { private get; set; }
		
        public override void OnRegister()
        {
            ErrorSignal.AddListener(HandleFatalError);
        }

        public override void OnRemove()
        {
            ErrorSignal.RemoveListener(HandleFatalError);
        }

        private void HandleFatalError(string message)
        {
            View.ShowFatalError(message);
        }
    }
}
