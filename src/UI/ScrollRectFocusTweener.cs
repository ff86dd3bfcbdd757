/*
 * One-shot component that scrolls a ScrollRect vertically until a child rectangle is in view
 * within top and bottom margins. Callers get it from CreateOrReplace, which keeps one per
 * ScrollRect object, then call SetParameters and StartTween. The scroll is a 0-to-1 value tween,
 * and every step converts the stored start and target content points into normalized positions
 * using the current content size. The completion callback runs at once when ScrollRectUtils
 * reports that no scroll is needed, or else when the tween finishes, and the component is then
 * destroyed.
 */
using System;
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public class ScrollRectFocusTweener : UIBehaviour
    {
        private ScrollRect ScrollRect;
        private RectTransform ChildRectTransform;

        private float TopBuffer;
        private float BottomBuffer;
        private float FocusTweenTime;
        private LeanTweenType FocusTweenType;

        private Action OnComplete;

        private int ActiveTweenUniqueId;
        private LTDescr ActiveTween;
        private float StartingVisiblePoint;
        private float TweenToFocusOnPoint;
        private bool TrackToTop;

        /// <summary>
        /// An existing tweener has its tween cancelled and is reused with its original ScrollRect,
        /// so only one such component exists per object.
        /// </summary>
        public static ScrollRectFocusTweener CreateOrReplace(ScrollRect parent)
        {
            var existingTweener = parent.gameObject.GetComponent<ScrollRectFocusTweener>();
            if (existingTweener != null)
            {
                existingTweener.CancelTween();
                return existingTweener;
            }
            else
            {
                ScrollRectFocusTweener newTweener = parent.gameObject.AddComponent<ScrollRectFocusTweener>();
                newTweener.ScrollRect = parent;
                return newTweener;
            }
        }

        public void SetParameters(RectTransform childRectTransform, float topBuffer, float bottomBuffer, float tweenTime, LeanTweenType tweenType)
        {
            ChildRectTransform = childRectTransform;
            TopBuffer = topBuffer;
            BottomBuffer = bottomBuffer;
            FocusTweenTime = tweenTime;
            FocusTweenType = tweenType;
        }

        public void StartTween(Action onComplete)
        {
            OnComplete = onComplete;
            // When no scroll is needed the callback runs immediately and the component removes
            // itself.
            bool scrollStarted = FocusOnChildElement(ChildRectTransform, TopBuffer, BottomBuffer);
            if (!scrollStarted)
            {
                onComplete();
                Cancel();
            }
        }

        public void Cancel()
        {
            CancelTween();

            Destroy(this);
        }

        private void CancelTween()
        {
            // LeanTween recycles descriptors, so the stored unique id confirms the descriptor
            // still belongs to this tween before cancelling.
            if (ActiveTween != null && ActiveTween.uniqueId == ActiveTweenUniqueId)
            {
                ActiveTween.cancel();
            }
        }

        private bool FocusOnChildElement(RectTransform child, float topBuffer, float bottomBuffer)
        {
            float tweenToTargetPosition;
            ScrollRectUtils.ScrollDir allowedScrollDir = ScrollRectUtils.GetScrollDirAndTargetToSeeChild(ScrollRect, child, topBuffer, bottomBuffer, out tweenToTargetPosition);
            if (allowedScrollDir == ScrollRectUtils.ScrollDir.None) return false;

            // A Down direction tracks the top visible point, and any other direction except None
            // tracks the bottom.
            StartScrollerTween(allowedScrollDir == ScrollRectUtils.ScrollDir.Down, tweenToTargetPosition);
            return true;
        }

        private void StartScrollerTween(bool trackToTop, float tweenToTarget)
        {
            TrackToTop = trackToTop;
            TweenToFocusOnPoint = tweenToTarget;
            // Stored as a content point rather than a normalized value so each update can convert
            // it again.
            StartingVisiblePoint = TrackToTop ? ScrollRectUtils.GetCurrentHighestVisiblePoint(ScrollRect) : ScrollRectUtils.GetCurrentLowestVisiblePoint(ScrollRect);
            // A value tween from 0 to 1 over FocusTweenTime, eased by FocusTweenType.
            ActiveTween = TweenFactory.GetInstance().Value(gameObject, UpdateScrollerTween, 0, 1, FocusTweenTime);
            ActiveTween.tweenType = FocusTweenType;
            ActiveTween.onComplete = FireCallbackAndComplete;
            // The id is captured now because the descriptor may later be reused for another tween.
            ActiveTweenUniqueId = ActiveTween.uniqueId;
        }

        private void UpdateScrollerTween(float tweenAmount)
        {
            float targetNormalizedPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, TweenToFocusOnPoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, TweenToFocusOnPoint);
            float startingNormalizedPosition = TrackToTop ? ScrollRectUtils.GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, StartingVisiblePoint) : ScrollRectUtils.GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect, StartingVisiblePoint);

            // Linear blend by the eased amount: start 0.8, target 0.3 and amount 0.5 give 0.55,
            // which is then clamped to the scroll range.
            float newNormalizedPosition = startingNormalizedPosition + (targetNormalizedPosition - startingNormalizedPosition) * tweenAmount;
            ScrollRect.verticalNormalizedPosition = Mathf.Clamp(newNormalizedPosition, 0, 1);
        }

        private void FireCallbackAndComplete()
        {
            OnComplete();
            Destroy(this); // Only used for one time through in this configuration, so we can destroy it
        }
    }
}
