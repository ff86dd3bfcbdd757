using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    /// <summary>
    /// The won or lost screen is done; the game over flow goes on.
    /// </summary>
    public class GameOverScreenFinishedAnimatingSignal : Signal
    {
    }
}
