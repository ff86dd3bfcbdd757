using System.Collections.Generic;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// The cards the overlay pages through, the one shown first, whether they can be crafted and
    /// recycled there, and whether paging past either end wraps around.
    /// </summary>
    public class CardInspectionOverlayConfig
    {
        public List<int> CardsToBeViewed = new List<int>();
        public int InitiallyViewedCardIndex;
        public bool ShowCrafting;
        public bool Wrapping;
    }
}
