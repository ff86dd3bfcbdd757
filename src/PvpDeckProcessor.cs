using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Game;

namespace BravoNor
{
	/// <summary>
	/// Completes the PvP selection from the deck's hero: its asset and faction go to the match
	/// setup.
	/// </summary>
	public class PvpDeckProcessor : DeckProcessor
	{
		private readonly GameConfig Config;
		private readonly HeroDataService HeroDataService;

		public PvpDeckProcessor(GameConfig config, HeroDataService heroDataService)
		{
			Config = config;
			HeroDataService = heroDataService;
		}

		public void ProcessDeck(DeckData deckData)
		{
			var selection = Config.PlayerSelectionData;
			var hero = HeroDataService.GetHero(selection.HeroId);
			selection.HeroAssetId = hero.AssetId;
			selection.Faction = hero.Faction;
		}
	}
}
