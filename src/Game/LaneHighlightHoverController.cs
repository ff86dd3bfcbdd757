using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Tells the lane when the drag enters or leaves its back spot, from the pointer positions it
    /// is given while observing.
    /// </summary>
    public class LaneHighlightHoverController
    {
        public LaneViewComponent View;
        public LaneViewElementProvider ViewElementProvider;

        private bool IsOverBackSpot;
        private bool IsObserving;

        public void StartObservingBackSpot()
        {
            IsOverBackSpot = false;
            IsObserving = true;
        }

        public void StopObservingBackSpot()
        {
            IsObserving = false;
        }

        public void UpdatePointer(Vector2 position)
        {
            if (!IsObserving)
            {
                return;
            }
            bool isOver = ViewElementProvider.GetBackHighlight().Overlaps(position);
            if (isOver && !IsOverBackSpot)
            {
                View.HoverState.EnterBackSpot.Dispatch();
            }
            else if (!isOver && IsOverBackSpot)
            {
                View.HoverState.ExitBackSpot.Dispatch();
            }
            IsOverBackSpot = isOver;
        }
    }
}
