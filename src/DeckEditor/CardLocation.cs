/*
 * Lists card locations; Invalid is 0, so an unassigned value reads as Invalid.
 */
namespace BravoNor.DeckEditor {
	public enum CardLocation
	{
		Invalid,
		Superpower,
		Deck,
		Owned,
		Unowned
	}
}
