/*
 * Creates, finds, lists and deletes decks keyed by string ids, with lookups by faction or by hero.
 * Marking a deck as modified and persisting changes are separate calls.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Decks {
	public interface PlayerDeckProvider
	{
		PlayerDeck CreateNewDeck(string heroId);

		PlayerDeck FindDeckById(string deckId);

		List<string> GetDeckIdsForFaction(FactionType faction);

		bool HasDecksForFaction(FactionType factionType);

		List<string> GetDeckIdsForHero(string heroId);

		string GetDefaultDeckName(string heroId, int deckIndex);

		void DeleteDeck(string deckId);

		void MarkDeckAsModified(string modifiedDeckId);

		void ClearAllDecks();

		void PersistChanges();
	}
}
