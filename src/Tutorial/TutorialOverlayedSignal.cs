using strange.extensions.signal.impl;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// Dispatched when a tutorial is shown over the current screen.
    /// </summary>
    public class TutorialOverlayedSignal : Signal
    {
    }
}
