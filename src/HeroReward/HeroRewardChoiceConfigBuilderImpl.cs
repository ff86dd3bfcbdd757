/*
 * Maps a HeroRewardChoice to a faction and fills the config with the first unowned heroes of that
 * faction, in HeroDataService's order. IsFTUE is left at false.
 */
using System.Linq;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Inventory;

namespace BravoNor.HeroReward
{
    /// <summary>
    /// A choice offers, in hero data order, up to two heroes of its faction the player does not
    /// own yet.
    /// </summary>
    public class HeroRewardChoiceConfigBuilderImpl : HeroRewardChoiceConfigBuilder
    {
        private const int HEROES_PER_CHOICE = 2;

        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public HeroRewardChoiceConfig Build(HeroRewardChoice heroRewardChoice)
        {
            // Plants1 and Plants2 give Plants; every other choice, whatever its value, gives
            // Zombies.
            FactionType faction = heroRewardChoice == HeroRewardChoice.Plants1 || heroRewardChoice == HeroRewardChoice.Plants2
                ? FactionType.Plants : FactionType.Zombies;
            // Ownership is checked against the keys of the local inventory's Heroes. If fewer than
            // two heroes are unowned, the list is shorter and may be empty.
            return new HeroRewardChoiceConfig
            {
                Choice = heroRewardChoice,
                HeroIds = HeroDataService.GetAllHeroIds()
                    .Where(heroId => HeroDataService.GetHero(heroId).Faction == faction && !PlayerInventoryHolder.GetLocalPlayerInventory().Heroes.ContainsKey(heroId))
                    .Take(HEROES_PER_CHOICE).ToList()
            };
        }
    }
}
