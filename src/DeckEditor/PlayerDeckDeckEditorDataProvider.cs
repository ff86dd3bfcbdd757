/*
 * Backs the deck editor with a saved player deck found by DeckId. The holder is filled with the
 * hero's superpowers and the deck cards (or an override list). Every known card is then reconciled
 * against the local inventory and the hero's rules. Saving replaces the deck's cards, persists
 * them and records the deck as recent; deleting removes the deck and persists.
 */
using System.Collections.Generic;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.DeckEditor
{
    public class PlayerDeckDeckEditorDataProvider : CardScreenDataProvider
    {
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public RecentDeckHelper RecentDeckHelper { private get; set; }

        public string DeckId;

        /// <summary>
        /// When non-null, this list is used instead of the saved cards in AddCardsToHolder, and it
        /// stays set until replaced.
        /// </summary>
        public List<int> OverrideDeckContentsWhenFillingHolder;

        public void SetDeckContentsOverride(List<int> overrideDeck)
        {
            OverrideDeckContentsWhenFillingHolder = overrideDeck;
        }

        public void AddCardsToHolder(CardScreenCardCountHolder holder)
        {
            PlayerDeck deck = PlayerDeckProvider.FindDeckById(DeckId);
            HeroConfig heroConfig = HeroDataService.GetHero(deck.HeroId);

            for (int i = 0; i < heroConfig.SuperpowerCardIds.Count; i++)
            {
                holder.AddCard(heroConfig.SuperpowerCardIds[i], CardLocation.Superpower, 1);
            }
            // Each id is added once per occurrence, so duplicates in the list become multiple deck
            // copies.
            List<int> deckCardIds = OverrideDeckContentsWhenFillingHolder ?? deck.Cards;
            for (int i = 0; i < deckCardIds.Count; i++)
            {
                holder.AddCard(deckCardIds[i], CardLocation.Deck);
            }

            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            var cardIds = new List<int>();
            CardDataProvider.GetAllCardIds(cardIds);
            for (int j = 0; j < cardIds.Count; j++)
            {
                int cardId = cardIds[j];
                CardData cardData = CardDataProvider.GetCardData(cardId);
                // A card absent from the inventory counts as 0 owned.
                int amountInInventory = inventory.Cards.ContainsKey(cardId) ? inventory.Cards[cardId] : 0;

                int amountInDeck = holder.GetCardCount(cardId, CardLocation.Deck);
                // Deck copies are trimmed down to the owned count. For example, 3 in the deck with
                // 2 owned removes one copy. This runs before the hero check, so cards that are not
                // allowed are trimmed too, but they get no collection entry.
                while (amountInDeck > amountInInventory)
                {
                    holder.RemoveCard(cardId, CardLocation.Deck);
                    amountInDeck--;
                }

                if (!DeckEditorUtils.IsCardAllowedInMainDeck(heroConfig, cardData))
                {
                    continue;
                }

                // The collection shows copies not already in the deck: owning 3 with 2 in the deck
                // adds Owned 1. Owning 2 with 2 in the deck adds Owned 0. Cards with none owned go
                // to Unowned.
                int amountInCollection = amountInInventory - amountInDeck;
                if (amountInInventory == 0)
                {
                    holder.AddCard(cardId, CardLocation.Unowned);
                }
                else
                {
                    holder.AddCard(cardId, CardLocation.Owned, amountInCollection);
                }


            }
        }

        public string GetDeckName()
        {
            PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(DeckId);
            return playerDeck.Name;
        }

        public void SaveOverDeck(IEnumerable<int> cards)
        {
            PlayerDeck playerDeck = PlayerDeckProvider.FindDeckById(DeckId);

            // The card list is replaced wholesale and marked as modified before PersistChanges
            // writes it.
            playerDeck.Cards.Clear();
            playerDeck.Cards.AddRange(cards);
            PlayerDeckProvider.MarkDeckAsModified(DeckId);
            PlayerDeckProvider.PersistChanges();

            FactionType faction = HeroDataService.GetHero(playerDeck.HeroId).Faction;
            RecentDeckHelper.SaveRecentDeck(faction, playerDeck.HeroId, DeckId);
        }

        public void DeleteDeck()
        {
            PlayerDeckProvider.DeleteDeck(DeckId);
            PlayerDeckProvider.PersistChanges();
        }

        public int GetRequiredDeckSize()
        {
            return 40;
        }
    }
}
