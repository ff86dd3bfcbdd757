using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Carries the id of the player deck to edit.
    /// </summary>
    public class ShowDeckEditorForPlayerDeckSignal : Signal<string>
    {
    }
}
