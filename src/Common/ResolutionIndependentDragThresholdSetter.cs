/*
 * Sets the event system's drag threshold in pixels from a distance in inches.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.Common
{
    public class ResolutionIndependentDragThresholdSetter : MonoBehaviour
    {
        public float DragThresholdInInches;
        public int FallbackDragThresholdInPixels;

        public void Awake()
        {
            float dpi = Screen.dpi;
            int pixelThreshold;
            // Screen.dpi is 0 when unknown; for example, 0.1 inch at 326 dpi gives 32 pixels after
            // truncation.
            if (dpi > 0)
                pixelThreshold = (int) (DragThresholdInInches * dpi);
            else
                pixelThreshold = FallbackDragThresholdInPixels;

            EventSystem.current.pixelDragThreshold = pixelThreshold;
        }
    }
}
