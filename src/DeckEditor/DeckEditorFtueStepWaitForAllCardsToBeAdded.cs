/*
 * Completes once a deck change leaves the controller with no bouncing arrows. StartStep must run
 * first, since it stores the controller and callback that the check uses.
 */
using System;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepWaitForAllCardsToBeAdded : DeckEditorFtueStep
	{
		private DeckEditorFtueFromScriptController Controller;
		private Action OnComplete;

		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			Controller = controller;
			OnComplete = onComplete;
		}

		public override void OnDeckContentsChanged()
		{
			if (Controller.BouncingArrowsForCardViewIds.Count == 0)
			{
				OnComplete();
			}
		}
	}
}
