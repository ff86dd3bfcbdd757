/*
 * Reports the configured funnel event as completed to the controller's progress tracker, then
 * completes the step right away.
 */
using System;
using BravoNor.CopernicusEvents;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepCompleteFunnelStep : DeckEditorFtueStep
	{
		public CopernicusFunnelEventsVersionThree Event;

		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			controller.FunnelProgressTracker.CompleteEvent(Event);
			onComplete();
		}
	}
}
