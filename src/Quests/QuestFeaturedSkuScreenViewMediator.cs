/*
 * Closes the featured SKU screen when its view reports a collapse, by popping the top screen from
 * ScreenLoader.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Quests
{
    public class QuestFeaturedSkuScreenViewMediator: Mediator
    {
        [Inject]
        public QuestFeaturedSkuScreenView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnCollapseButtonPressedSignal.AddListener(OnCollapse);
        }

        /// <summary>
        /// Removes the listener before the base cleanup, so the view's signal stops calling into a
        /// mediator that has been removed.
        /// </summary>
        public override void OnRemove()
        {
            View.OnCollapseButtonPressedSignal.RemoveListener(OnCollapse);
            base.OnRemove();
        }

        private void OnCollapse()
        {
            ScreenLoader.PopScreen();
        }
    }
}
