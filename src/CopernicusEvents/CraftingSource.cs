/*
 * Lists two crafting sources: Card is 0 and therefore the default, and Quest is 1.
 */
namespace BravoNor.CopernicusEvents {
	public enum CraftingSource
	{
		Card,
		Quest
	}
}
