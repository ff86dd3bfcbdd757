using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    /// <summary>
    /// Carries the seconds the app was out of focus.
    /// </summary>
    public class AppGainedFocusSignal : Signal<float>
    {
    }
}
