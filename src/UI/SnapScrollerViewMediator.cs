using strange.extensions.mediation.impl;
using System;

namespace BravoNor.UI
{
    public class SnapScrollerViewMediator : Mediator
    {
        [Inject]
        public SnapScrollerView View { private get; set; }

        public override void OnRegister()
        {
            View.DragEndedSignal.AddListener(SnapToNearestPage);
        }

        public override void OnRemove()
        {
            View.DragEndedSignal.RemoveListener(SnapToNearestPage);
        }

        /// <summary>
        /// Position 1 is the top page; the nearest page wins, halfway rounds to the even page.
        /// </summary>
        private void SnapToNearestPage(float normalizedPosition)
        {
            if (View.PageCount <= 1)
            {
                View.SnapTo(0);
                return;
            }
            View.SnapTo((int)Math.Round((1f - normalizedPosition) * (View.PageCount - 1)));
        }
    }
}
