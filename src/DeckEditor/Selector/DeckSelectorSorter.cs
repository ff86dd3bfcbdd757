using System;
using BravoNor.Decks;
using BravoNor.Engine;

namespace BravoNor.DeckEditor.Selector
{
    /// <summary>
    /// Orders deck selection items with the faction's most recent deck first, then by deck name.
    /// </summary>
    public class DeckSelectorSorter
    {
        private readonly string RecentDeckId;

        public DeckSelectorSorter(RecentDeckHelper recentDeckHelper, FactionType faction)
        {
            RecentDeckId = recentDeckHelper.GetRecentDeckId(faction);
        }

        public int DeckSorter(DeckSelectionItem a, DeckSelectionItem b)
        {
            bool aIsRecent = a.DeckId == RecentDeckId;
            bool bIsRecent = b.DeckId == RecentDeckId;
            if (aIsRecent != bIsRecent)
            {
                return aIsRecent ? -1 : 1;
            }
            return string.Compare(a.DeckName, b.DeckName, StringComparison.CurrentCulture);
        }
    }
}
