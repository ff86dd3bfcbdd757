/*
 * For each hero the player holds with a count above 0, reports how many times it was used under
 * the key Tot{heroId}Used; heroes never used get no key. Usage counts come from the per-hero tag
 * raised by RecordTotalHeroUsagesForDraperCommand.
 */
using BravoNor.Identity;
using BravoNor.Inventory;
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Draper
{
	public class TotalHeroUsagesDraperAttributesProvider : DraperAttributesProviderInterface
	{
		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { get; set; }

		[Inject]
		public UserService UserService { get; set; }

		public virtual Dictionary<string, string> GetAttributes()
		{
			Dictionary<string, string> attributes = new Dictionary<string, string>();
			IEnumerable<string> ownedHeroIds = GetOwnedHeroes();

			foreach (string heroId in ownedHeroIds)
			{
				int totalUsages = UserService.GetTagValue(DynamicTagType.TotalHeroUsages, heroId);

				// Zero usages are left out rather than written as "0".
				if (totalUsages > 0)
				{
					attributes.Add("Tot" + heroId + "Used", totalUsages.ToString());
				}
			}

			return attributes;
		}

		private IEnumerable<string> GetOwnedHeroes()
		{
			List<string> ownedHeroIds = new List<string>();
			Dictionary<string, int> heroes = PlayerInventoryHolder.GetLocalPlayerInventory().Heroes;

			foreach (KeyValuePair<string, int> hero in heroes)
			{
				if (hero.Value > 0)
				{
					ownedHeroIds.Add(hero.Key);
				}
			}

			return ownedHeroIds;
		}
	}
}
