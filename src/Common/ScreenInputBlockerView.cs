using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Keeps taps from reaching its screen until the screen's transition has finished.
    /// </summary>
    public class ScreenInputBlockerView : View
    {
        public CanvasGroup CanvasGroup;

        public void SetBlocking(bool blocking)
        {
            CanvasGroup.blocksRaycasts = !blocking;
        }
    }
}
