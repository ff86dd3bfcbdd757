/*
 * Adds one to the per-hero usage tag for the hero chosen in the current game config.
 * TotalHeroUsagesDraperAttributesProvider reports these counts.
 */
using BravoNor.Application;
using BravoNor.Identity;
using BravoNor.Game;
using BravoNor.Engine.Data;

namespace BravoNor.Draper
{
	public class RecordTotalHeroUsagesForDraperCommand: HeroesCommand
	{
		[Inject]
		public UserService UserService { private get; set; }

		[Inject]
		public GameConfig GameConfig { private get; set; }

		public override void Execute()
		{
			string heroId = GameConfig.PlayerSelectionData.HeroId;
			UserService.Tag(DynamicTagType.TotalHeroUsages, heroId, 1);
		}
	}
}
