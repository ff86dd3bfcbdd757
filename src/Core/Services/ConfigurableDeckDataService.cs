using System.Collections.Generic;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Services
{
    /// <summary>
    /// The decks set up for play, by deck id; a deck set again replaces the earlier one.
    /// </summary>
    public class ConfigurableDeckDataService : DeckDataService
    {
        private readonly Dictionary<string, DeckData> DecksById = new Dictionary<string, DeckData>();

        public void SetDeck(string deckId, DeckData deckData)
        {
            DecksById[deckId] = deckData;
        }

        public DeckData GetDeck(string deckId)
        {
            DeckData deckData;
            if (deckId == null || !DecksById.TryGetValue(deckId, out deckData))
            {
                throw new MissingDeckException(deckId);
            }
            return deckData;
        }
    }
}
