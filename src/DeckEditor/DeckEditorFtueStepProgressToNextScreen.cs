/*
 * Leaves the deck editor. When tutorial progress is Done it dispatches the narrative moment
 * signal; otherwise it sets the game config from tutorial progress and dispatches the show game
 * signal.
 */
using System;
using BravoNor.Progression;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepProgressToNextScreen : DeckEditorFtueStep
	{
		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			if (controller.ProgressionUtility.GetPlantFtueProgress() == PlantFtueProgress.Done)
			{
				controller.ShowPlantNarrativeMomentSignal.Dispatch();
			}
			else
			{
				controller.ProgressionUtility.SetGameConfigWithFtueProgression();
				controller.ShowGameSignal.Dispatch();
			}
		}
	}
}
