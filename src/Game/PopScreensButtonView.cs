using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// A button that closes the screen on top, the way back out of an overlay.
    /// </summary>
    public class PopScreensButtonView : View
    {
        [Inject]
        public ScreenLoader ScreenLoader { get; set; }

        public void HandleButtonPressed()
        {
            ScreenLoader.PopScreen();
        }
    }
}
