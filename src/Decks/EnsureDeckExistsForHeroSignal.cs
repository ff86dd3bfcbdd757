using strange.extensions.signal.impl;

namespace BravoNor.Decks
{
    /// <summary>
    /// Carries the id of a hero that must have at least one deck.
    /// </summary>
    public class EnsureDeckExistsForHeroSignal : Signal<string>
    {
    }
}
