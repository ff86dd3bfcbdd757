/*
 * Returns all custom deck lists as one collection, or clears them all and persists the change.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Decks {
	public interface CustomDeckListProvider
	{
		CustomDeckListCollection GetAllDeckLists();

		void ClearAllDecksAndPersist();
	}
}
