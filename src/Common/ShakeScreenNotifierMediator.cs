/*
 * Connects the app-wide ShakeScreenSignal to its view's Shake while the mediator is registered.
 * Each dispatched shake type then sets the animator trigger of that name.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class ShakeScreenNotifierMediator : Mediator
    {
        [Inject]
        public ShakeScreenNotifier View { private get; set; }

        [Inject]
        public ShakeScreenSignal ShakeScreenSignal { private get; set; }

        public override void OnRegister()
        {
            ShakeScreenSignal.AddListener(View.Shake);
        }

        public override void OnRemove()
        {
            ShakeScreenSignal.RemoveListener(View.Shake);
        }
    }
}
