using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// New records are in the history: replay them.
    /// </summary>
    public class ProcessHistorySignal : Signal
    {
    }
}
