/*
 * Tracks the single closest hovered card. A card takes over only if it is a different card and
 * nearer than the current one, and the previous card's hover flag is cleared before the new card's
 * flag is set. Stopping or resetting clears the flag and restores the distance to float.MaxValue,
 * so the next card reported at any finite distance takes over.
 */
namespace BravoNor.Game {
    public class HoveredOverItemTracker {
        private CardView ClosestCard;
        private float ClosestCardDistance;

        public HoveredOverItemTracker() {
            ClosestCardDistance = float.MaxValue;
        }

        public void TrackHoveredOverItem(CardView cardView, float distance) {
            // Reporting the current card again with a shorter distance leaves the stored distance
            // unchanged, because the card check fails first.
            if (ClosestCard != cardView && distance < ClosestCardDistance) {
                StopTrackingClosestCard();
                ClosestCardDistance = distance;
                ClosestCard = cardView;
                ClosestCard.SetIsCardHoveringOver(true);
            }
        }

        public void StopTracking(CardView cardView) {
            if (ClosestCard == cardView) {
                StopTrackingClosestCard();
            }
        }

        public void Reset() {
            StopTrackingClosestCard();
        }

        private void StopTrackingClosestCard() {
            if (ClosestCard != null) {
                ClosestCard.SetIsCardHoveringOver(false);
                ClosestCard = null;
                ClosestCardDistance = float.MaxValue;
            }
        }
    }
}
