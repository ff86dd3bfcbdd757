using BravoNor.DeckEditor;
using strange.extensions.signal.impl;

namespace BravoNor.UI.DeckEditor
{
    /// <summary>
    /// Carries the card screen config and whether the current screen is kept beneath the editor,
    /// so leaving the editor returns to it.
    /// </summary>
    public class ShowDeckEditorSignal : Signal<CardScreenConfig, bool>
    {
    }
}
