/*
 * Hides the bubble when it is tapped. The listener added on registration is taken off again on
 * removal, so a removed mediator no longer reacts.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class DismissableTextBubbleViewMediator : Mediator
    {
        [Inject]
        public DismissableTextBubbleView View { private get; set; }

        public override void OnRegister()
        {
            View.TappedSignal.AddListener(View.Hide);
        }

        public override void OnRemove()
        {
            View.TappedSignal.RemoveListener(View.Hide);
        }
    }
}
