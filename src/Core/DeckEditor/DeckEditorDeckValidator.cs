using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using BravoNor.Inventory;

namespace BravoNor.Core.DeckEditor
{
    /// <summary>
    /// Checks a deck for its hero against the deck rules, in this order: the hero is known, the
    /// deck has exactly the required number of cards, every card may go in the hero's deck, no card
    /// is in it more than four times unless it ignores the limit, and the player owns every copy.
    /// </summary>
    public class DeckEditorDeckValidator
    {
        public enum DeckValidity
        {
            Valid,
            UnknownHero,
            TooFewCards,
            TooManyCards,
            CardNotAllowedForHero,
            TooManyCopiesOfCard,
            CardNotOwned
        }

        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }

        public DeckValidity GetValidityOfDeck(string heroId, DeckData deck, int requiredDeckSize, PlayerInventory inventory)
        {
            HeroConfig hero;
            try
            {
                hero = HeroDataService.GetHero(heroId);
            }
            catch (MissingHeroDataException)
            {
                return DeckValidity.UnknownHero;
            }

            if (deck.MainDeckCardIds.Count != requiredDeckSize)
            {
                return deck.MainDeckCardIds.Count < requiredDeckSize ? DeckValidity.TooFewCards : DeckValidity.TooManyCards;
            }

            var copiesInDeck = new Dictionary<int, int>();
            foreach (int cardId in deck.MainDeckCardIds)
            {
                PlayerInventoryUtility.AddCardToInventory(cardId, copiesInDeck);
            }
            foreach (var card in copiesInDeck)
            {
                CardData cardData = CardDataProvider.GetCardData(card.Key);
                if (!DeckEditorUtils.IsCardAllowedInMainDeck(hero, cardData))
                {
                    return DeckValidity.CardNotAllowedForHero;
                }
                if (!cardData.IgnoreDeckLimit && card.Value > InventoryBasedPlayerCardsInfoProvider.MAX_NUMBER_OF_GIVEN_CARD_IN_DECK)
                {
                    return DeckValidity.TooManyCopiesOfCard;
                }
                if (PlayerInventoryUtility.GetCardInventoryCount(card.Key, inventory.Cards) < card.Value)
                {
                    return DeckValidity.CardNotOwned;
                }
            }
            return DeckValidity.Valid;
        }
    }
}
