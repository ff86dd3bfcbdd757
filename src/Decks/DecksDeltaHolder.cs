/*
 * Holds local deck deltas as a PlayerDeckCollection with get, set and clear calls, and reports
 * whether a sync is needed.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks {
	public interface DecksDeltaHolder
	{
		PlayerDeckCollection GetLocalPlayerDeckDeltas();

		void SetLocalDeckDeltas(PlayerDeckCollection deckDeltaCollection);

		void ClearLocalDeckDeltas();

		bool NeedsSync();
	}
}
