using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Closes the toast a locked item opened.
    /// </summary>
    public class CancelLockedItemSignal : Signal { }
}
