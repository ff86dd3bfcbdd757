/*
 * Keeps card definitions in a map keyed by card id, filled either from the JSON asset after
 * injection or by SetCardData calls. GetCardData throws KeyNotFoundException for an unknown id,
 * and the GetAll methods append to a list the caller owns without clearing it.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using UnityEngine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Holds the card definitions by id. Bound as a singleton it fills itself from the card data
    /// asset, a JSON list of CardData; created directly it starts empty and is filled through
    /// SetCardData.
    /// </summary>
    public class CardDataMapper : CardDataProvider
    {
        public const string CARD_DATA_PATH = "DataAssets/Cards";

        [Inject]
        public JsonClassDeserializationWrapper JsonSerializer { private get; set; }

        private readonly Dictionary<int, CardData> CardsById = new Dictionary<int, CardData>();

        [PostConstruct]
        public void LoadCardData()
        {
            // Resources.Load gives null for a missing path, and the as cast gives null for an
            // asset that is not text; either way the load throws.
            TextAsset asset = Resources.Load(CARD_DATA_PATH) as TextAsset;
            if (asset == null)
            {
                throw new InvalidOperationException("Card data asset missing: " + CARD_DATA_PATH);
            }
            var cards = (List<CardData>)JsonSerializer.Deserialize(typeof(List<CardData>), asset.text);
            foreach (CardData card in cards)
            {
                // Keyed on each card's Id field, so a later card with the same id replaces the
                // earlier one.
                SetCardData(card.Id, card);
            }
        }

        public void SetCardData(int cardId, CardData cardData)
        {
            // Indexer assignment adds or replaces and does not throw on an existing id.
            CardsById[cardId] = cardData;
        }

        public CardData GetCardData(int cardId)
        {
            CardData cardData;
            if (!CardsById.TryGetValue(cardId, out cardData))
            {
                throw new KeyNotFoundException("No card data for card id " + cardId);
            }
            return cardData;
        }

        public void GetAllCardIds(List<int> cardIdsOut)
        {
            // The order follows the dictionary's enumeration, not the asset's list.
            cardIdsOut.AddRange(CardsById.Keys);
        }

        public void GetAllCards(List<CardData> cardsOut)
        {
            cardsOut.AddRange(CardsById.Values);
        }

        public void GetAllCardsInSet(List<CardData> cardsOut, string set)
        {
            foreach (CardData card in CardsById.Values)
            {
                // An exact, case-sensitive string match; a null set matches only cards whose Set
                // is null.
                if (card.Set == set)
                {
                    cardsOut.Add(card);
                }
            }
        }
    }
}
