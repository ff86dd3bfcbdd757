/*
 * Counts how much of one card set the local player owns. GetInfoForSet walks the set's purchasable
 * cards, taken from a per-set cache filled on first request, and looks each up in the local
 * inventory. IsPurchasable is the filter used here and by SilverCardsInfoProviderImpl.
 */
using BravoNor.Core.Utilities;
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class InventoryBasedPlayerCardsInfoProvider : PlayerCardsInfoProvider
    {
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public const int TOKEN_ZOMBIE_CARD_ID = 50;
        public const int MAX_NUMBER_OF_GIVEN_CARD_IN_DECK = 4;

        /// <summary>
        /// Keyed by set name; entries are never removed or refreshed, and the stored list is handed
        /// out directly, so callers must not change it.
        /// </summary>
        private readonly Dictionary<string, List<CardData>> AllPurchasableCardsDataBySet = new Dictionary<string, List<CardData>>();

        public PlayerCardsSetInfo GetInfoForSet(string setName)
        {
            PlayerCardsSetInfo setInfo = new PlayerCardsSetInfo(setName);

            List<CardData> allCards = GetAllCardsForSet(setName);

            // Throws if no local inventory has been set.
            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            for (int i = 0; i < allCards.Count; ++i)
            {
                int numberOfThatCardOwned;
                // A card absent from the inventory leaves the count at 0, yet still adds to the
                // distinct and complete-set totals.
                playerInventory.Cards.TryGetValue(allCards[i].Id, out numberOfThatCardOwned);
                // Example: owned counts 0, 2 and 6 in a three-card set give playable 0+2+4=6,
                // total owned 8, complete-set total 12 and 3 distinct cards.
                setInfo.PlayableCardsOwnedInSet += ClampCardInventoryToMaxInDeck(numberOfThatCardOwned);
                setInfo.TotalCardsOwnedInSet += numberOfThatCardOwned;
                setInfo.TotalNumberOfCardsInCompleteSet += MAX_NUMBER_OF_GIVEN_CARD_IN_DECK;
                ++setInfo.NumberOfDistinctCardsInSet;
            }

            return setInfo;
        }

        public bool IsPurchasable(CardData cardData)
        {
            //Some card identifiers we don't want to include in the counts because they
            //do not have card masters or cannot normally be collected in packs.
            return !cardData.IsPower && !cardData.IsPrimaryPower && cardData.Usable && cardData.Id != TOKEN_ZOMBIE_CARD_ID;
        }

        private List<CardData> GetAllCardsForSet(string setName)
        {
            //Assuming no sets will be added at runtime, this saves a lot of unnecessary garbage or list copying
            if (!AllPurchasableCardsDataBySet.ContainsKey(setName))
            {
                List<CardData> cards = new List<CardData>();

                // If the provider adds nothing for the name, an empty list is cached and every
                // count for that set stays 0.
                CardDataProvider.GetAllCardsInSet(cards, setName);

                //remove ineligible cards (like powers)
                for (int i = cards.Count - 1; i >= 0; --i)
                {
                    // Walking backwards keeps RemoveAt from shifting cards that have not been
                    // checked yet.
                    if (!IsPurchasable(cards[i]))
                    {
                        cards.RemoveAt(i);
                    }
                }
                AllPurchasableCardsDataBySet.Add(setName, cards);
            }


            return AllPurchasableCardsDataBySet[setName];
        }

        /// <summary>
        /// Negative counts become 0.
        /// </summary>
        private int ClampCardInventoryToMaxInDeck(int cardsOfIdOwned)
        {
            // Counts above the per-deck limit are capped: 6 owned gives 4.
            return Math.Min(MAX_NUMBER_OF_GIVEN_CARD_IN_DECK, Math.Max(0, cardsOfIdOwned));
        }
    }
}
