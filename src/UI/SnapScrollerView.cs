using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// A vertical scroller of PageCount evenly spaced pages that settles on one page when a drag
    /// ends.
    /// </summary>
    public class SnapScrollerView : View, IEndDragHandler
    {
        public ScrollRect ScrollRect;
        public int PageCount = 1;

        public readonly Signal<float> DragEndedSignal = new Signal<float>();

        public void OnEndDrag(PointerEventData eventData)
        {
            DragEndedSignal.Dispatch(ScrollRect.verticalNormalizedPosition);
        }

        public void SnapTo(int page)
        {
            ScrollRect.velocity = Vector2.zero;
            ScrollRect.verticalNormalizedPosition = PageCount > 1 ? 1f - (float)page / (PageCount - 1) : 1f;
        }
    }
}
