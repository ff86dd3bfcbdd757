/*
 * Lists the ids of heroes the local player owns, taken from the keys of the inventory's hero
 * dictionary and filtered to the requested faction. Asking for BOSS returns every owned hero that
 * has hero data. Ids whose hero data is missing are logged on the "INV" channel and skipped, so
 * one bad entry does not fail the whole call.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Game;

namespace BravoNor.HeroSelect
{
	public class InventoryBasedUnlockedHeroesSelector : UnlockedHeroesSelector
	{
		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public IList<string> GetUnlockedHeroes(FactionType forFaction)
		{
			var validUnlockedHeroIds = new List<string>();
			foreach (var pair in GetHeroInventory())
			{
				try
				{
					var heroConfig = HeroDataService.GetHero(pair.Key);
					if (heroConfig.Faction == forFaction || forFaction == FactionType.BOSS)
					{
						validUnlockedHeroIds.Add(pair.Key);
					}
				}
				catch (MissingHeroDataException e)
				{
					ChannelLogger.LogError("INV", e.ToString());
				}
			}

			return validUnlockedHeroIds;
		}

		private Dictionary<string, int> GetHeroInventory() {

			return PlayerInventoryHolder.GetLocalPlayerInventory().Heroes;
		}
	}
}
