using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The match is over and shown as such; true when the local player won.
    /// </summary>
    public class GameOverSignal : Signal<bool>
    {
    }
}
