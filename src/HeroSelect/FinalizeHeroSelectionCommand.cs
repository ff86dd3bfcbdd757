/*
 * Completes hero selection by looking up the selected hero id and copying that hero's asset id
 * into the same player selection data, so both ids sit together there.
 */
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Core.Services;

namespace BravoNor.HeroSelect
{
	public class FinalizeHeroSelectionCommand : HeroesCommand
	{
		[Inject]
		public HeroDataService HeroService { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		public override void Execute()
		{
			var heroConfig = HeroService.GetHero(GameConfig.PlayerSelectionData.HeroId);
			GameConfig.PlayerSelectionData.HeroAssetId = heroConfig.AssetId;
		}
	}
}
