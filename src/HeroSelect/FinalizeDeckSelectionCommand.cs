/*
 * Turns the deck chosen in the selection data into DeckData and registers it under the same id
 * with the configurable deck service. It then hands the deck to whichever processor the decider
 * picks. Registration comes first, so the deck is already stored when the processor runs.
 */
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.Core.Utilities;
using BravoNor.Decks;

namespace BravoNor.HeroSelect
{
	public class FinalizeDeckSelectionCommand : HeroesCommand
	{
		[Inject]
		public DeckProcessorDecider DeckProcessor { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		[Inject]
		public ConfigurableDeckDataService ConfigurableDeckDataService { private get; set; }

		[Inject]
		public DeckDataService DeckDataService { private get; set; }

		[Inject]
		public PlayerDeckProvider PlayerDeckProvider { private get; set; }

		[Inject]
		public DeckListConverter DeckListConverter { private get; set; }

		public override void Execute()
		{
			var deckId = GameConfig.PlayerSelectionData.DeckId;
			DeckData deckData;

			try
			{
				deckData = DeckDataService.GetDeck(deckId);
			}
			catch (MissingDeckException)
			{
				// A MissingDeckException means DeckDataService has no deck with this id, so the
				// player's saved deck with that id is looked up and converted instead.
				deckData = GetDataFromCustomDeck(deckId);
			}

			ConfigurableDeckDataService.SetDeck(deckId, deckData);
			ProcessDeck(deckData);
		}

		private DeckData GetDataFromCustomDeck(string deckId)
		{
			var playerDeck = PlayerDeckProvider.FindDeckById(deckId);
			return DeckListConverter.ConvertToDeckData(playerDeck);
		}

		private void ProcessDeck(DeckData deckData)
		{
			DeckProcessor.Decide().ProcessDeck(deckData);
		}
	}
}
