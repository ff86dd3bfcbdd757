using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Carries the signal to dispatch once the player has chosen a persona name.
    /// </summary>
    public class ShowPersonaNameSelectorSignal : Signal<Signal>
    {
    }
}
