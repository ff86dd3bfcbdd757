using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// True when the match starts waiting for the local player's move, false when they end it.
    /// </summary>
    public class LocalPlayerTurnSignal : Signal<bool>
    {
    }
}
