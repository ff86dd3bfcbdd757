using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Opens the match GameConfig describes.
    /// </summary>
    public class ShowGameSignal : Signal
    {
    }
}
