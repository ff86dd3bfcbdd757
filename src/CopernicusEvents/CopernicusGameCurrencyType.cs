/*
 * Lists seven currency types, from Gem (0) through Sparks (6).
 */
namespace BravoNor.CopernicusEvents {
	public enum CopernicusGameCurrencyType
	{
		Gem,
		Sku,
		Pack,
		Card,
		Hero,
		Silver,
		Sparks
	}
}
