using strange.extensions.signal.impl;

namespace BravoNor.Decks
{
    /// <summary>
    /// The deck chosen for play (GameConfig's) has changed; what shows it refreshes.
    /// </summary>
    public class RefreshDeckSelectionSignal : Signal
    {
    }
}
