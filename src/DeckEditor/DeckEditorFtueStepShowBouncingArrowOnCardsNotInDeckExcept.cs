/*
 * Works like the base step but skips the card whose id equals CardIdToSkip; an id that matches no
 * owned card skips nothing.
 */
namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeckExcept : DeckEditorFtueStepShowBouncingArrowOnCardsNotInDeck
	{
		public int CardIdToSkip;

		protected override bool ShouldAddArrowToCard(int cardId)
		{
			return CardIdToSkip != cardId;
		}
	}
}
