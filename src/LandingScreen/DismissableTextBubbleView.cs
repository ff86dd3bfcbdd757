using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.LandingScreen
{
    /// <summary>
    /// A speech bubble on the landing screen that goes away when tapped.
    /// </summary>
    public class DismissableTextBubbleView : View
    {
        public Button BubbleButton;

        public readonly Signal TappedSignal = new Signal();

        protected override void Start()
        {
            base.Start();
            BubbleButton.onClick.AddListener(TappedSignal.Dispatch);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
