/*
 * Sets a completion tag on the user according to the current deck builder tutorial stage, then
 * saves the user and completes. Stage 1 sets the Tutorial3 tag, stage 2 the Tutorial2 tag and
 * stage 3 the Tutorial1 tag. Any other progress value sets no tag but the user is still saved.
 */
using System;
using BravoNor.Engine.Data;
using BravoNor.Progression;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepMarkFtueDone : DeckEditorFtueStep
	{
		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			switch (controller.ProgressionUtility.GetPlantFtueProgress())
			{
				case PlantFtueProgress.InDeckbuilderTutorial1:
					controller.UserService.Tag(UserTag.Tutorial3Completed, 1);
					break;
				case PlantFtueProgress.InDeckbuilderTutorial2:
					controller.UserService.Tag(UserTag.Tutorial2Completed, 1);
					break;
				case PlantFtueProgress.InDeckbuilderTutorial3:
					controller.UserService.Tag(UserTag.Tutorial1Completed, 1);
					break;
			}

			controller.UserService.Save();
			onComplete();
		}
	}
}
