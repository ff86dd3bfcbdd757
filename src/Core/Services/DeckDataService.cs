using BravoNor.Core.Utilities;

namespace BravoNor.Core.Services
{
    public interface DeckDataService
    {
        /// <summary>
        /// Throws MissingDeckException for an unknown deck id.
        /// </summary>
        DeckData GetDeck(string deckId);
    }
}
