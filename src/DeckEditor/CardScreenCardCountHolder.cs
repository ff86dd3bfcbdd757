using System.Collections.Generic;
using BravoNor.Core.Utilities;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Copies per card id in each location of a card screen. A card added with zero copies is
    /// still listed among the location's card types, in the order cards were first added.
    /// </summary>
    public class CardScreenCardCountHolder
    {
        private readonly Dictionary<CardLocation, Dictionary<int, int>> CountsByLocation = new Dictionary<CardLocation, Dictionary<int, int>>();
        private readonly Dictionary<CardLocation, List<int>> CardTypesByLocation = new Dictionary<CardLocation, List<int>>();

        public void AddCard(int cardId, CardLocation location, int count = 1)
        {
            Dictionary<int, int> counts = GetCounts(location);
            int held;
            counts.TryGetValue(cardId, out held);
            if (!counts.ContainsKey(cardId))
            {
                CardTypesByLocation[location].Add(cardId);
            }
            counts[cardId] = held + count;
        }

        /// <summary>
        /// The card stays listed at zero copies; removing more than are held leaves zero.
        /// </summary>
        public void RemoveCard(int cardId, CardLocation location, int count = 1)
        {
            Dictionary<int, int> counts = GetCounts(location);
            int held;
            if (counts.TryGetValue(cardId, out held))
            {
                counts[cardId] = System.Math.Max(0, held - count);
            }
        }

        public int GetCardCount(int cardId, CardLocation location)
        {
            int held;
            GetCounts(location).TryGetValue(cardId, out held);
            return held;
        }

        public int GetCardCount(CardLocation location)
        {
            int total = 0;
            foreach (int count in GetCounts(location).Values)
            {
                total += count;
            }
            return total;
        }

        public List<int> GetCardTypes(CardLocation location)
        {
            GetCounts(location);
            return new List<int>(CardTypesByLocation[location]);
        }

        /// <summary>
        /// The main deck holds one entry per copy in the Deck location.
        /// </summary>
        public DeckData ToDeckData()
        {
            var deckData = new DeckData();
            foreach (int cardId in GetCardTypes(CardLocation.Deck))
            {
                for (int i = GetCardCount(cardId, CardLocation.Deck); i > 0; i--)
                {
                    deckData.MainDeckCardIds.Add(cardId);
                }
            }
            return deckData;
        }

        private Dictionary<int, int> GetCounts(CardLocation location)
        {
            Dictionary<int, int> counts;
            if (!CountsByLocation.TryGetValue(location, out counts))
            {
                counts = new Dictionary<int, int>();
                CountsByLocation[location] = counts;
                CardTypesByLocation[location] = new List<int>();
            }
            return counts;
        }
    }
}
