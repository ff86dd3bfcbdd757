/*
 * Sets its view to blocking as soon as the mediator registers, and unblocks it on the next
 * transition-complete dispatch from the ScreenLoader. OnRemove drops that one-shot listener, so a
 * view removed before the transition ends is never unblocked later.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class ScreenInputBlockerViewMediator : Mediator
    {
        [Inject]
        public ScreenInputBlockerView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void OnRegister()
        {
            View.SetBlocking(true);
            ScreenLoader.OnTransitionCompleteSignal.AddOnce(Unblock);
        }

        public override void OnRemove()
        {
            ScreenLoader.OnTransitionCompleteSignal.RemoveListener(Unblock);
        }

        private void Unblock()
        {
            View.SetBlocking(false);
        }
    }
}
