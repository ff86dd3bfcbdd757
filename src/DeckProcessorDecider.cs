/*
 * Picks the deck processor for the current match type. PvP matches get a PvpDeckProcessor built
 * from the game config and hero data service; all other types get a PveDeckProcessor built from
 * the local data provider. The [Construct] constructor lets the injector supply all four
 * dependencies.
 */
using BravoNor.Core.Services;

namespace BravoNor
{
	public class DeckProcessorDecider
	{
		private readonly BravoNor.LocalDataStore.LocalDataProvider DataProvider;
		private readonly BravoNor.Core.Services.HeroDataService HeroDataService;
		private readonly BravoNor.Game.GameConfig Config;
		private readonly MatchType MatchType;
        
		[Construct]
		public DeckProcessorDecider (LocalDataStore.LocalDataProvider dataProvider,
			HeroDataService heroDataService, Game.GameConfig config, MatchType matchType)
		{
			DataProvider = dataProvider;
			HeroDataService = heroDataService;
			Config = config;
			MatchType = matchType;
		}

		public DeckProcessor Decide()
		{
			if (MatchType.IsPvp()) {
				return new PvpDeckProcessor (Config, HeroDataService);
			} else {
				return new PveDeckProcessor (DataProvider);
			}
		}
	}
}
