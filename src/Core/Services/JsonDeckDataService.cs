using BravoNor.Core.Utilities;
using BravoNor.Game;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The game's built-in decks, one JSON DeckData asset per deck id under DataAssets/Decks.
    /// </summary>
    public class JsonDeckDataService : JsonDataService<DeckData>, DeckDataService
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Decks/";
        }

        public DeckData GetDeck(string deckId)
        {
            try
            {
                return GetData(deckId);
            }
            catch (MissingJsonException)
            {
                throw new MissingDeckException(deckId);
            }
        }
    }
}
