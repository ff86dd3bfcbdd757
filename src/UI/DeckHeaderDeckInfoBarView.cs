/*
 * Stores the deck name and counts in properties whether or not the labels are assigned, so they
 * can be read back, and writes them into whichever labels are present.
 */
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Shows the deck's name and its card count against the required size, e.g. "12/40". The
    /// labels are optional.
    /// </summary>
    public class DeckHeaderDeckInfoBarView : MonoBehaviour
    {
        public TextMeshProUGUI DeckNameLabel;
        public TextMeshProUGUI CardCountLabel;

        public string DeckName { get; private set; }
        public int CardCount { get; private set; }
        public int RequiredCardCount { get; private set; }

        public void SetDeckName(string deckName)
        {
            DeckName = deckName;
            if (DeckNameLabel != null)
            {
                DeckNameLabel.text = deckName;
            }
        }

        public void SetCardCount(int cardCount, int requiredCardCount)
        {
            CardCount = cardCount;
            RequiredCardCount = requiredCardCount;
            if (CardCountLabel != null)
            {
                // No clamping or check: 45 cards against 40 shows as 45/40.
                CardCountLabel.text = string.Format("{0}/{1}", cardCount, requiredCardCount);
            }
        }
    }
}
