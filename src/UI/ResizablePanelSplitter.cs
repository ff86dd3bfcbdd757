/*
 * Vertical splitter that divides a container between a top and a bottom panel, keeping the top
 * panel's height in its sizeDelta and sizing the bottom panel to the rest. It is idle, dragged by
 * the pointer, or animating on unscaled real time with or without pointer interruption. Update
 * advances any animation and, when the container's height changes, pushes the split back within
 * the minimum heights. Drags and animations both end in SetTopPanelHeight.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.UI
{
    public class ResizablePanelSplitter : MonoBehaviour, IDragHandler, IPointerDownHandler
    {
        /// <summary>
        /// Idle and AutoLerpInterruptable accept a new pointer press, while ManualDrag and AutoLerp
        /// ignore it.
        /// </summary>
        private enum SplitterMovementState
        {
            Idle,
            ManualDrag,
            AutoLerp,
            AutoLerpInterruptable
        }

        public RectTransform ContainingPanel;

        public RectTransform TopPanel;
        public RectTransform BottomPanel;

        public int MinTopPanelHeight;
        public int MinBottomPanelHeight;

        public bool WhenContainerIsResizedAlsoResizeTopPanel = false;
        public bool DisableUserInteraction = false;

        private SplitterMovementState MovementState = SplitterMovementState.Idle;
        private Vector2 InitialPointerPosition;
        private float InitialTopHeight;
        private float InitialBottomHeight;
        /// <summary>
        /// Starts at -1 so the first Update normally sees a change and applies the minimum heights.
        /// </summary>
        private float LastFrameTotalHeight = -1;

        /// <summary>
        /// Real-time bounds of the current animation, so it runs at the same speed when
        /// Time.timeScale changes or is zero.
        /// </summary>
        private float LerpStartTime, LerpEndTime;
        private float LerpStartTopHeight, LerpTargetTopHeight;

        private float GetTotalHeight()
        {
            return ContainingPanel.rect.height;
        }

        public void Update()
        {
            if (MovementState == SplitterMovementState.AutoLerp ||
                MovementState == SplitterMovementState.AutoLerpInterruptable)
            {
                float realTime = Time.realtimeSinceStartup;
         
                // Normalized progress: start 10.0, end 10.5 and now 10.25 give t = 0.5, and
                // SmoothStep eases it at both ends.
                float t = Mathf.Clamp((realTime - LerpStartTime) / (LerpEndTime - LerpStartTime), 0, 1);
                float smoothT = Mathf.SmoothStep(0f, 1f, t);
                float smoothedT = Mathf.Lerp(LerpStartTopHeight, LerpTargetTopHeight, smoothT);
         
                SetTopPanelHeight(smoothedT);
         
                // On the frame past the end t is clamped to 1, so the target height is reached
                // exactly before going idle.
                if (realTime > LerpEndTime)
                    MovementState = SplitterMovementState.Idle;
            }

            // Exact float comparison with the last frame; any change applies the minimums again.
            if (GetTotalHeight() != LastFrameTotalHeight)
            {
                ConstrainPanelsToMinimumHeights();
                LastFrameTotalHeight = GetTotalHeight();
            }
        }

        public float GetTopHeight()
        {
            return TopPanel.sizeDelta.y;
        }

        public float GetBottomHeight()
        {
            float totalHeight = GetTotalHeight();
            float topHeight = TopPanel.sizeDelta.y;
            return totalHeight - topHeight - GetSplitterHeight();
        }

        private float GetSplitterHeight()
        {
            return GetComponent<RectTransform>().rect.height;
        }

        private void ConstrainPanelsToMinimumHeights()
        {
            float totalHeight = GetTotalHeight();

            float topHeight = TopPanel.sizeDelta.y;
            float bottomHeight = GetBottomHeight();

            // The top minimum wins, so if both limits cannot be met the bottom panel stays short.
            // Example: total 600, splitter 20, bottom minimum 100 and top 550 leave 30 below, so
            // the top becomes 600 - 100 - 20 = 480.
            if (topHeight < MinTopPanelHeight)
            {
                topHeight = MinTopPanelHeight;
            }
            else if (bottomHeight < MinBottomPanelHeight)
            {
                topHeight = totalHeight - MinBottomPanelHeight - GetSplitterHeight();
            }

            SetTopPanelHeight(topHeight);
        }

        /// <summary>
        /// Targets are not clamped to the minimum heights; those apply only to drags and container
        /// resizes.
        /// </summary>
        public void LerpTopToSize(float topSize, float time, bool interruptable)
        {
            LerpStartTopHeight = TopPanel.sizeDelta.y;
            LerpTargetTopHeight = topSize;

            LerpStartTime = Time.realtimeSinceStartup;
            LerpEndTime = LerpStartTime + time;
            MovementState = interruptable ? SplitterMovementState.AutoLerpInterruptable : SplitterMovementState.AutoLerp;
        }

        public void LerpBottomToSize(float bottomSize, float time, bool interruptable)
        {
            LerpStartTopHeight = TopPanel.sizeDelta.y;
            // Converted to a top height: total 600, splitter 20 and bottom 200 give a top target
            // of 380.
            LerpTargetTopHeight = GetTotalHeight() - bottomSize - GetSplitterHeight();

            LerpStartTime = Time.realtimeSinceStartup;
            LerpEndTime = LerpStartTime + time;
            MovementState = interruptable ? SplitterMovementState.AutoLerpInterruptable : SplitterMovementState.AutoLerp;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (MovementState != SplitterMovementState.Idle && MovementState != SplitterMovementState.AutoLerpInterruptable) return;
            if (DisableUserInteraction) return;
            // The press point and both heights are stored so OnDrag works from offsets in the
            // container's local space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ContainingPanel, eventData.position, eventData.pressEventCamera, out InitialPointerPosition);
            InitialTopHeight = GetTopHeight();
            InitialBottomHeight = GetBottomHeight();
            MovementState = SplitterMovementState.ManualDrag;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (MovementState != SplitterMovementState.ManualDrag) return;
            if (DisableUserInteraction) return;
            Vector2 localPointVector;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ContainingPanel, eventData.position, eventData.pressEventCamera, out localPointVector);
            Vector2 shift = localPointVector - InitialPointerPosition;

            // Moving the pointer up by 50 units shrinks the top panel by 50 and grows the bottom
            // panel by 50.
            float topHeight = InitialTopHeight - shift.y;
            float bottomHeight = InitialBottomHeight + shift.y;

            if (topHeight < MinTopPanelHeight)
            {
                topHeight = MinTopPanelHeight;
            }
            else if (bottomHeight < MinBottomPanelHeight)
            {
                bottomHeight = MinBottomPanelHeight;
                topHeight = GetTotalHeight() - bottomHeight - GetSplitterHeight();
            }

            SetTopPanelHeight(topHeight);
        }

        /// <summary>
        /// The bottom height is the total minus the top, with no splitter height subtracted, unlike
        /// GetBottomHeight.
        /// </summary>
        private void SetTopPanelHeight(float newTopHeight)
        {
            TopPanel.sizeDelta = new Vector2(TopPanel.sizeDelta.x, newTopHeight);

            float totalHeight = GetTotalHeight();

            float belowHeight = totalHeight - newTopHeight;
            BottomPanel.sizeDelta = new Vector2(BottomPanel.sizeDelta.x, belowHeight);
        }
    }
}
