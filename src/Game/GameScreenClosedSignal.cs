using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The match screen is going away with its context.
    /// </summary>
    public class GameScreenClosedSignal : Signal
    {
    }
}
