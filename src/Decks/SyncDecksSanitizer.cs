using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
    /// <summary>
    /// Takes card ids this client has no card data for out of the decks to send, so the server is
    /// never sent a card it does not know.
    /// </summary>
    public class SyncDecksSanitizer : ISyncDecksSanitizer
    {
        [Inject] public CardDataProvider CardDataProvider { private get; set; }

        public void Sanitize(PlayerDeckCollection deckDeltas)
        {
            var knownCardIds = new List<int>();
            CardDataProvider.GetAllCardIds(knownCardIds);
            foreach (PlayerDeck deck in deckDeltas.Decks)
            {
                deck.Cards.RemoveAll(cardId => !knownCardIds.Contains(cardId));
            }
        }
    }
}
