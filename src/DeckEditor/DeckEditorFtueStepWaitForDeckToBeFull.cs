/*
 * Completes on a deck change when the deck's card count equals the required deck size from the
 * data provider. StartStep stores the controller and callback, so it must run before any change is
 * reported.
 */
using System;
using BravoNor.UI;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepWaitForDeckToBeFull : DeckEditorFtueStep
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
			if (Controller.CardCounts.GetCardCount(CardLocation.Deck) == Controller.CardScreenConfig.DeckEditorDataProvider.GetRequiredDeckSize())
			{
                OnComplete();
			}
		}
	}
}
