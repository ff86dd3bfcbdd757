/*
 * Builds a lane at runtime with a spot for each side, keeps at most one card per side and one
 * environment card, and holds the suggested flag that combat records set. Cards are moved under
 * their spot when placed; removing one only clears the stored reference.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Game
{
    /// <summary>
    /// One lane of the board with the fighter on each side. Tapping it (its button is named
    /// "Lane" and the index) is how a selected card is put into it.
    /// </summary>
    public class LaneViewComponent : MonoBehaviour, ViewObject
    {
        public int Index;
        public Button Button;
        public Transform PlantSpot;
        public Transform ZombieSpot;

        public readonly LaneHoverState HoverState = new LaneHoverState();

        private CardView PlantCard;
        private CardView ZombieCard;

        public bool IsSuggested { get; private set; }

        public static LaneViewComponent Create(int index, Transform parent)
        {
            var lane = new GameObject("Lane" + index).AddComponent<LaneViewComponent>();
            lane.transform.SetParent(parent, false);
            // Lanes are 2 units apart, centred on index 2: index 0 sits at x -4, index 2 at 0,
            // index 4 at 4.
            lane.transform.localPosition = new Vector3((index - 2) * 2f, 0, 0);
            lane.Index = index;
            lane.Button = lane.gameObject.AddComponent<Button>();
            // The plant spot sits 1 unit below the lane's centre, and the zombie spot 1 unit above
            // it.
            lane.PlantSpot = CreateSpot("PlantSpot", lane.transform, -1);
            lane.ZombieSpot = CreateSpot("ZombieSpot", lane.transform, 1);
            return lane;
        }

        private static Transform CreateSpot(string name, Transform lane, float y)
        {
            Transform spot = new GameObject(name).transform;
            spot.SetParent(lane, false);
            spot.localPosition = new Vector3(0, y, 0);
            return spot;
        }

        /// <summary>
        /// A later card on the same side replaces the stored reference for that side.
        /// </summary>
        public void PlaceCard(CardView card, bool isPlant)
        {
            if (isPlant)
            {
                PlantCard = card;
            }
            else
            {
                ZombieCard = card;
            }
            // Parented with worldPositionStays false, then zeroed, so the card sits exactly on its
            // spot.
            card.GetGameObject().transform.SetParent(isPlant ? PlantSpot : ZombieSpot, false);
            card.GetGameObject().transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// Clears whichever side holds this card; a card not in the lane leaves both sides as they
        /// were, and its object is not moved.
        /// </summary>
        public void RemoveCard(CardView card)
        {
            if (PlantCard == card)
            {
                PlantCard = null;
            }
            if (ZombieCard == card)
            {
                ZombieCard = null;
            }
        }

        public CardView GetCard(bool isPlant)
        {
            return isPlant ? PlantCard : ZombieCard;
        }

        public CardView Environment { get; private set; }

        /// <summary>
        /// The environment goes under the lane root at its centre, between the two side spots.
        /// </summary>
        public void SetEnvironment(CardView card)
        {
            Environment = card;
            card.GetGameObject().transform.SetParent(transform, false);
            card.GetGameObject().transform.localPosition = Vector3.zero;
        }

        public void SetSuggested(bool isSuggested)
        {
            IsSuggested = isSuggested;
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public bool Overlaps(Vector2 point)
        {
            // Always false, so the lane itself never counts as lying under a point.
            return false;
        }
    }
}
