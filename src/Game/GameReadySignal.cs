using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The match is set up and play begins.
    /// </summary>
    public class GameReadySignal : Signal
    {
    }
}
