/*
 * Turns a call to OnCollapseButtonPressed into a dispatch of OnCollapseButtonPressedSignal, which
 * the screen's mediator uses to close the screen.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class QuestFeaturedSkuScreenView: View
    {
        public Signal OnCollapseButtonPressedSignal = new Signal();

        public void OnCollapseButtonPressed()
        {
            OnCollapseButtonPressedSignal.Dispatch();
        }
    }
}
