/*
 * Exposes one read-only CardView property to whoever holds the provider.
 */
using BravoNor.Game;

namespace BravoNor.Common {
	public interface CardViewProvider
	{
		CardView CardView { get; }
	}
}
