using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Common
{
    /// <summary>
    /// A full-screen scrim with a hole over the one object the player may tap through it.
    /// </summary>
    public class ScreenSpaceScrimView : View
    {
        public Button HoleObjectButton;

        public readonly Signal HoleObjectClickedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            HoleObjectButton.onClick.AddListener(HoleObjectClickedSignal.Dispatch);
        }

        public void ClickHoleObject()
        {
            HoleObjectButton.onClick.Invoke();
        }
    }
}
