using BravoNor.Core.Utilities;
using BravoNor.LocalDataStore;

namespace BravoNor
{
	/// <summary>
	/// Records the cards of the deck taken into a PvE match as seen in the local data.
	/// </summary>
	public class PveDeckProcessor : DeckProcessor
	{
		private readonly LocalDataProvider DataProvider;

		public PveDeckProcessor(LocalDataProvider dataProvider)
		{
			DataProvider = dataProvider;
		}

		public void ProcessDeck(DeckData deckData)
		{
			var seenCards = DataProvider.GetLocalData().SeenCards;
			foreach (int cardId in deckData.MainDeckCardIds)
			{
				if (!seenCards.Contains(cardId))
				{
					seenCards.Add(cardId);
				}
			}
			DataProvider.PersistLocalData();
		}
	}
}
