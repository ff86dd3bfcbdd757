/*
 * Sanitizes a deck delta collection. Sanitize returns void, so any result shows only through the
 * argument or through side effects.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks
{
	public interface ISyncDecksSanitizer
	{
		void Sanitize(PlayerDeckCollection deckDeltas);
	}
}
