using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    /// <summary>
    /// Turns a player's deck list into deck data for the editor's rules and for a match.
    /// </summary>
    public class DeckListConverter
    {
        public DeckData ConvertToDeckData(PlayerDeck deck)
        {
            return new DeckData
            {
                DeckName = deck.Name,
                MainDeckCardIds = new List<int>(deck.Cards)
            };
        }
    }
}
