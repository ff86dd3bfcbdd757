using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Asks for the sound bank of the menu screens to be loaded.
    /// </summary>
    public class LoadMenuSoundBankSignal : Signal
    {
    }
}
