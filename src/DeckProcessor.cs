using BravoNor.Core.Utilities;

namespace BravoNor
{
	/// <summary>
	/// Prepares the match for the deck the player finalized.
	/// </summary>
	public interface DeckProcessor
	{
		void ProcessDeck(DeckData deckData);
	}
}
