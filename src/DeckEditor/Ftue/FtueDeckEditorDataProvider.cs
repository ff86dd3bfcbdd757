/*
 * Feeds the deck editor from a DeckEditorFtueScript, which must be assigned to Script before use.
 * It adds the hero's superpowers, the script's starting deck, and the script's cards-to-add as
 * owned cards. The required size is derived from those two card sets. Saving and deleting do
 * nothing, so edits made through this provider are never persisted.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.DeckEditor.Ftue
{
    public class FtueDeckEditorDataProvider : CardScreenDataProvider
    {
        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        public DeckEditorFtueScript Script;
        public string DeckName;

        public void AddCardsToHolder(CardScreenCardCountHolder holder)
        {
            // Script must already be set; the hero comes from Script.HeroId.
            HeroConfig heroConfig = HeroDataService.GetHero(Script.HeroId);
            for (int i = 0; i < heroConfig.SuperpowerCardIds.Count; i++)
            {
                holder.AddCard(heroConfig.SuperpowerCardIds[i], CardLocation.Superpower, 1);
            }

            for (int i = 0; i < Script.CardsInDeck.CardEntries.Count; i++)
            {
                CardEntry cardEntry = Script.CardsInDeck.CardEntries[i];
                int cardGuid = cardEntry.CardGuid;
                holder.AddCard(cardGuid, CardLocation.Deck, cardEntry.NumCopies);
                // Each starting-deck card also gets an Owned entry with 0 copies, so the card is
                // registered in both locations even though no spare copies exist.
                holder.AddCard(cardGuid, CardLocation.Owned, 0);
            }

            var cards = GetCardsFromBoosterPacks();
            for (int i = 0; i < cards.Count; i++)
            {
                int cardId = cards[i];
                holder.AddCard(cardId, CardLocation.Owned, 1);
            }
        }

        public string GetDeckName()
        {
            return DeckName;
        }

        public int GetRequiredDeckSize()
        {
            int numCardsInDeck = Script.CardsInDeck.GetNumCards();
            int numCardsToAdd = Script.CardsToAdd.GetNumCards();

            // For example, 12 cards in the deck plus 8 to add gives 20. Thirty plus 15 gives 45,
            // which is capped at 40.
            return System.Math.Min(40, numCardsInDeck + numCardsToAdd);
        }

        public void SaveOverDeck(IEnumerable<int> cards)
        {
            // no-op
        }

        public void DeleteDeck()
        {
            // no-op
        }

        private List<int> GetCardsFromBoosterPacks()
        {
            var cards = new List<int>();
            // Expands each entry into one id per copy. An entry with NumCopies 3 yields three ids,
            // and AddCardsToHolder then adds each one to Owned with a count of 1.
            for (int i = 0; i < Script.CardsToAdd.CardEntries.Count; i++)
            {
                CardEntry cardEntry = Script.CardsToAdd.CardEntries[i];
                int cardGuid = cardEntry.CardGuid;
                for (int j = 0; j < cardEntry.NumCopies; j++)
                {
                    cards.Add(cardGuid);
                }
            }
            return cards;
        }
    }
}
