using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// A tutorial panel over the screen; a tap anywhere on it dismisses it.
    /// </summary>
    public class TutorialScrimView : View, IPointerClickHandler
    {
        public readonly Signal DismissedSignal = new Signal();

        public void OnPointerClick(PointerEventData eventData)
        {
            DismissedSignal.Dispatch();
        }
    }
}
