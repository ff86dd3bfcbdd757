using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// The local player concedes the game in progress.
    /// </summary>
    public class ConcedForPlayerSignal : Signal
    {
    }
}
