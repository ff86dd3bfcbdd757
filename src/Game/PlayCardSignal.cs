using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// The local player puts a card into a lane.
    /// </summary>
    public class PlayCardSignal : Signal<PlayCardRequest>
    {
    }
}
