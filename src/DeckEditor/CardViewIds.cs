using System.Collections.Generic;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// Ids of the card views on a card screen: each shows one card id in one location. Ids are
    /// never reused, so a removed view's id stays unknown.
    /// </summary>
    public class CardViewIds
    {
        public const int NO_VIEW = -1;

        private readonly Dictionary<int, KeyValuePair<int, CardLocation>> CardsByViewId = new Dictionary<int, KeyValuePair<int, CardLocation>>();
        private int NextViewId;

        public int Add(int cardId, CardLocation location)
        {
            int viewId = NextViewId++;
            CardsByViewId[viewId] = new KeyValuePair<int, CardLocation>(cardId, location);
            return viewId;
        }

        public void Remove(int viewId)
        {
            CardsByViewId.Remove(viewId);
        }

        public void Clear()
        {
            CardsByViewId.Clear();
        }

        public bool HasViewId(int viewId)
        {
            return CardsByViewId.ContainsKey(viewId);
        }

        public int GetCardId(int viewId)
        {
            return CardsByViewId[viewId].Key;
        }

        public CardLocation GetLocation(int viewId)
        {
            return CardsByViewId[viewId].Value;
        }

        /// <summary>
        /// NO_VIEW when the card has no view in the location.
        /// </summary>
        public int FindViewIdForCardIdInLocation(int cardId, CardLocation location)
        {
            foreach (var pair in CardsByViewId)
            {
                if (pair.Value.Key == cardId && pair.Value.Value == location)
                {
                    return pair.Key;
                }
            }
            return NO_VIEW;
        }
    }
}
