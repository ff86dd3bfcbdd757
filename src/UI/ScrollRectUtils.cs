/*
 * Helpers that measure a vertical ScrollRect and move it until a child element is in view.
 * Positions are distances measured downward from the content's top edge, and the scroll range is
 * content height minus viewport height. Helpers convert such a distance into the bounds that
 * verticalNormalizedPosition must stay within for the point to be visible. FocusOnChildElement
 * checks CanScroll first, gets a direction and target from the child's bounds, and then sets the
 * clamped normalized position.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    public abstract class ScrollRectUtils
    {
        public enum ScrollDir
        {
            None,
            Up,
            Down,
            Left,
            Right
        }

        public static float GetScrollRangeVertical(ScrollRect scrollRect)
        {
            float viewportHeight = scrollRect.viewport.rect.height;
            float contentHeight = scrollRect.content.rect.height;
            // Positive only when the content is taller than the viewport; the dividing helpers
            // below assume a non-zero range.
            float range = contentHeight - viewportHeight;
            return range;
        }

        public static float GetCurrentHighestVisiblePoint(ScrollRect scrollRect)
        {
            float range = GetScrollRangeVertical(scrollRect);
            // A normalized position of 1 is the top and 0 the bottom; with a range of 1000, 0.7
            // gives 300 units hidden above the viewport.
            return range*(1f - scrollRect.verticalNormalizedPosition);
        }

        public static float GetCurrentLowestVisiblePoint(ScrollRect scrollRect)
        {
            float viewPortHeight = scrollRect.viewport.rect.height;
            return GetCurrentHighestVisiblePoint(scrollRect) + viewPortHeight;
        }

        /// <summary>
        /// The point sits at the viewport's top edge at this value and is cut off above any lower
        /// value; with range 1000 and y 300 the result is 0.7.
        /// </summary>
        public static float GetMinimumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect scrollRect, float y)
        {
            float point = y;
            var yToNormalized = point/GetScrollRangeVertical(scrollRect);
            return 1f - yToNormalized;
        }

        /// <summary>
        /// The point sits at the viewport's bottom edge at this value and is cut off below any
        /// higher value; with a viewport of 200, range 1000 and y 500 the result is 1 - 300/1000 =
        /// 0.7.
        /// </summary>
        public static float GetMaximumScrollerVerticalNormalizedPositionToSeePoint(ScrollRect scrollRect, float y)
        {
            var viewPortHeight = scrollRect.viewport.rect.height;
            var point = y - viewPortHeight;
            var yToNormalized = point/GetScrollRangeVertical(scrollRect);
            return 1f - yToNormalized;
        }

        public static ScrollDir NeedsToScrollToFocusOnChildElement(ScrollRect scrollRect, RectTransform child, float topBuffer,
            float bottomBuffer)
        {
            var relativeBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(scrollRect.content, child);

            // Negating the content-relative y turns it into a downward distance, and the buffers
            // push each target outward to leave margin around the child.
            var topTarget = -relativeBounds.max.y - topBuffer;
            var bottomTarget = -relativeBounds.min.y + bottomBuffer;
            var minNormalizedPositionToSeeTopTarget =
                GetMinimumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, topTarget);
            var maxNormalizedPositionToSeeTargetBottom =
                GetMaximumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, bottomTarget);

            // The top check runs first, so a child taller than the viewport gets Down even when
            // its bottom is also cut off.
            if (scrollRect.verticalNormalizedPosition < minNormalizedPositionToSeeTopTarget)
            {
                return ScrollDir.Down;
            }
            else if (scrollRect.verticalNormalizedPosition > maxNormalizedPositionToSeeTargetBottom)
            {
                return ScrollDir.Up;
            }
            return ScrollDir.None;
        }

        public static bool CanScroll(ScrollRect scrollRect)
        {
            return scrollRect.content.rect.height > scrollRect.viewport.rect.height;
        }

        public static ScrollDir GetScrollDirAndTargetToSeeChild(ScrollRect scrollRect, RectTransform child, float topBuffer,
            float bottomBuffer, out float targetPosition)
        {
            targetPosition = 0;

            // This guard keeps the range positive before the helpers divide by it.
            if (!CanScroll(scrollRect))
            {
                return ScrollDir.None;
            }

            var relativeBounds = UIUtilities.CalculateRelativeRectTransformBoundsIgnoreChildren(scrollRect.content, child);

            var topTarget = -relativeBounds.max.y - topBuffer;
            var bottomTarget = -relativeBounds.min.y + bottomBuffer;

            var scrollDir = NeedsToScrollToFocusOnChildElement(scrollRect, child, topBuffer, bottomBuffer);

            if (scrollDir == ScrollDir.Down)
            {
                targetPosition = topTarget;
            }
            else if (scrollDir == ScrollDir.Up)
            {
                targetPosition = bottomTarget;
            }

            return scrollDir;
        }

        public static void FocusOnChildElement(ScrollRect scrollRect, RectTransform child, float topBuffer, float bottomBuffer)
        {
            var dir = GetScrollDirAndTargetToSeeChild(scrollRect, child, topBuffer, bottomBuffer, out var targetPosition);

            if (dir == ScrollDir.None)
            {
                return;
            }

            var isScrollingDown = dir == ScrollDir.Down;

            // With range 1000, viewport 200, child 500 to 600 down, buffers 10 and position 0.9,
            // the targets are 490 and 610, giving Up; max = 1 - 410/1000 = 0.59, which shows 410
            // to 610.
            var scrollTargetNormalizedPosition = isScrollingDown
                ? GetMinimumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, targetPosition)
                : GetMaximumScrollerVerticalNormalizedPositionToSeePoint(scrollRect, targetPosition);
            // Buffers near the content's ends can push the value past 0 or 1, so it is clamped.
            scrollRect.verticalNormalizedPosition = Mathf.Clamp(scrollTargetNormalizedPosition, 0f, 1f);
        }
    }
}
