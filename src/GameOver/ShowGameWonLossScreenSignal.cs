using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// Shows whether the match was won, for the side played.
    /// </summary>
    public class ShowGameWonLossScreenSignal : Signal<FactionType, bool>
    {
    }
}
