/*
 * Shows a tutorial overlay from ScrimPrefabPath on the deck editor screen, and completes only when
 * that overlay is dismissed, because onComplete is wired to the dismissal signal.
 */
using System;
using BravoNor.Tutorial;
using strange.extensions.signal.impl;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepShowScrim : DeckEditorFtueStep
	{
		public string ScrimPrefabPath;

		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			// A new Signal is made on each call, so listeners from earlier runs are not attached
			// to it.
			Signal signal = new Signal();
			signal.AddListener(onComplete);
			controller.ShowTutorialSignal.Dispatch(new TutorialRequest()
			{
				BaseScreenName = "DeckEditor",
				TutorialTrigger = new DeckEditorFtueTutorialTrigger(this.ScrimPrefabPath),
				OnTutorialDismissed = signal
			});
		}
	}
}
