/*
 * Puts a bouncing arrow on one card in one location, focuses the panel on that card's view, and
 * completes without waiting for input.
 */
using System;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepShowBouncingArrowOnCard : DeckEditorFtueStep
	{
		public int CardId;
		public CardLocation Location;

		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			controller.CreateBouncingArrow(CardId, Location);
			var viewId = controller.CardViews.FindViewIdForCardIdInLocation(CardId, Location);
			controller.DeckEditorView.CardScreenPanelManager.FocusOnCard(viewId, false);
			onComplete();
		}
	}
}
