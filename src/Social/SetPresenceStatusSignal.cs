using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Carries the presence to show friends; KeepPreviousPresence leaves the current one.
    /// </summary>
    public class SetPresenceStatusSignal : Signal<HeroesPresenceKey>
    {
    }
}
