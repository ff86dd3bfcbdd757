/*
 * Holds the local deck collection with get, set and clear calls.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks {
	public interface DecksHolder
	{
		PlayerDeckCollection GetLocalPlayerDecks();

		void SetLocalDecks(PlayerDeckCollection deckCollection);

		void ClearLocalDecks();
	}
}
