/*
 * Links the scrim view to two app-wide signals while it is registered. Taps on the view's button
 * go out as ScrimHoleObjectClickedSignal, and ScrimHoleClickObjectSignal presses that button from
 * outside.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Reports taps on the scrim's hole object, and taps it when asked to.
    /// </summary>
    public class ScreenSpaceScrimViewMediator : Mediator
    {
        [Inject]
        public ScreenSpaceScrimView View { private get; set; }

        [Inject]
        public ScrimHoleObjectClickedSignal ScrimHoleObjectClickedSignal { private get; set; }

        [Inject]
        public ScrimHoleClickObjectSignal ScrimHoleClickObjectSignal { private get; set; }

        public override void OnRegister()
        {
            // A press made through ClickHoleObject invokes the button's onClick, so it also comes
            // back out through ScrimHoleObjectClickedSignal.
            View.HoleObjectClickedSignal.AddListener(ScrimHoleObjectClickedSignal.Dispatch);
            ScrimHoleClickObjectSignal.AddListener(View.ClickHoleObject);
        }

        public override void OnRemove()
        {
            View.HoleObjectClickedSignal.RemoveListener(ScrimHoleObjectClickedSignal.Dispatch);
            ScrimHoleClickObjectSignal.RemoveListener(View.ClickHoleObject);
        }
    }
}
