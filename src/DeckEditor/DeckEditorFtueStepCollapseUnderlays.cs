/*
 * Collapses all button underlays on the card screen panels, then completes the step immediately
 * without waiting for input.
 */
using System;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueStepCollapseUnderlays : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
        {
            controller.DeckEditorView.CardScreenPanelManager.CollapseAllButtonUnderlays();
            onComplete();
        }
    }
}
