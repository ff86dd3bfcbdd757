using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The game context's start: sets the match up and starts it.
    /// </summary>
    public class StartGameSignal : Signal
    {
    }
}
