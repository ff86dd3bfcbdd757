using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// What the map transitions share: the map shown, the one coming in, where maps attach, the
    /// divider and how a slide runs.
    /// </summary>
    public class ProgressionScreenState
    {
        public GameObject CurrentScreen;
        public GameObject NextScreen;
        public GameObject ScreenAttachPoint;
        public GameObject TransitionDivider;
        public float ScreenWidth;
        public float TransitionTime;
        public LeanTweenType TransitionEase;
        public bool IsTransitioning;
    }
}
