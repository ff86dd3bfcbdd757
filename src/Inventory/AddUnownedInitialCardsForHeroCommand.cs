/*
 * Looks up the hero, collects every card of the rarity-zero set, and keeps each card that is
 * purchasable, allowed in that hero's main deck and owned at zero copies. Each kept card id maps
 * to the per-deck maximum. The map goes to the add-cards signal only when it has entries, while
 * the callback receives it every time.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;

namespace BravoNor.Inventory
{
    /// <summary>
    /// A hero's initial cards are the basic-set cards it may put in its deck. Each one the player
    /// does not own yet is added at the full deck limit, and the added cards are reported.
    /// </summary>
    public class AddUnownedInitialCardsForHeroCommand : HeroesCommand
    {
        [Inject] public string HeroId { private get; set; }
        [Inject] public Action<Dictionary<int, int>> OnCardsAdded { private get; set; }
        [Inject] public HeroDataService HeroDataService { private get; set; }
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public PlayerCardsInfoProvider PlayerCardsInfoProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal { private get; set; }

        public override void Execute()
        {
            HeroConfig hero = HeroDataService.GetHero(HeroId);
            var ownedCards = PlayerInventoryHolder.GetLocalPlayerInventory().Cards;
            var basicCards = new List<CardData>();
            // The call fills the list passed in, and the loop below reads from that list.
            CardDataProvider.GetAllCardsInSet(basicCards, CardData.RARITY_ZERO_SET);

            var cardsToAdd = new Dictionary<int, int>();
            foreach (CardData card in basicCards)
            {
                // All three tests must pass, so a card the player owns even one copy of is
                // skipped.
                if (PlayerCardsInfoProvider.IsPurchasable(card) && DeckEditorUtils.IsCardAllowedInMainDeck(hero, card)
                    && PlayerInventoryUtility.GetCardInventoryCount(card.Id, ownedCards) == 0)
                {
                    // The indexer assignment means a card id met twice in the set is stored once
                    // rather than summed.
                    cardsToAdd[card.Id] = InventoryBasedPlayerCardsInfoProvider.MAX_NUMBER_OF_GIVEN_CARD_IN_DECK;
                }
            }

            // An empty map triggers no dispatch, so no inventory change is signalled when nothing
            // is new.
            if (cardsToAdd.Count > 0)
            {
                AddCardsToLocalPlayerInventorySignal.Dispatch(cardsToAdd);
            }
            // The callback runs even with an empty map, so a caller can see that nothing was
            // added.
            OnCardsAdded(cardsToAdd);
        }
    }
}
