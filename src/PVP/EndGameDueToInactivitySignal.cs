using strange.extensions.signal.impl;

namespace BravoNor.PVP
{
    /// <summary>
    /// The local player was away too long from a running PvP match; the match ends.
    /// </summary>
    public class EndGameDueToInactivitySignal : Signal
    {
    }
}
