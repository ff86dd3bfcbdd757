/*
 * Runs the controller's full deck validation routine, then completes the step immediately.
 */
using System;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueStepSaveAsDefaultDeck : DeckEditorFtueStep
    {
        public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
        {
            controller.DoEverythingRelatedToDeckValidation();
            onComplete();
        }
    }
}
