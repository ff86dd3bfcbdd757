/*
 * Fills a count holder with cards, reports the deck name and its required size, and saves over or
 * deletes the deck, taking cards as ints.
 */
using System.Collections.Generic;

namespace BravoNor.DeckEditor {
	public interface CardScreenDataProvider
	{
		void AddCardsToHolder(CardScreenCardCountHolder holder);

		string GetDeckName();

		int GetRequiredDeckSize();

		void SaveOverDeck(IEnumerable<int> cards);

		void DeleteDeck();
	}
}
