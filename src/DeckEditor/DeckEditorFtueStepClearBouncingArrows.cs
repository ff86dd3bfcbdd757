/*
 * Removes every bouncing arrow through the controller, then completes the step at once.
 */
using System;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepClearBouncingArrows : DeckEditorFtueStep
	{
		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			controller.ClearAllBouncingArrows();
			onComplete();
		}
	}
}
