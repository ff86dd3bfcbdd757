/*
 * Puts a bouncing arrow on each owned card type whose owned count is above zero, then completes.
 * Subclasses narrow this set by overriding ShouldAddArrowToCard, which here accepts every card.
 */
using System;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeck : DeckEditorFtueStep
	{
		public override void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
			var cardIdsWeOwn = controller.CardCounts.GetCardTypes(CardLocation.Owned);
			foreach (var cardId in cardIdsWeOwn)
			{
				var countOwned = controller.CardCounts.GetCardCount(cardId, CardLocation.Owned);

				// A card type with a zero or negative owned count gets no arrow.
				if (countOwned > 0)
				{
					if (ShouldAddArrowToCard(cardId))
					{
						controller.CreateBouncingArrow(cardId, CardLocation.Owned);
					}
				}
			}

			onComplete();
		}

		protected virtual bool ShouldAddArrowToCard(int cardId)
		{
			return true;
		}
	}
}
