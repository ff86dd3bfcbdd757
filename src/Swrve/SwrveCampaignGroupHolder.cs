using System.Linq;

namespace BravoNor.Swrve
{
    /// <summary>
    /// The A/B campaigns the player is in, as the ad targeting reads them: the active campaign ids
    /// joined with commas.
    /// </summary>
    public class SwrveCampaignGroupHolder
    {
        [Inject]
        public IHeroesSwrveClient HeroesSwrveClient { private get; set; }

        public string GetGroupsForDraper()
        {
            return string.Join(",", HeroesSwrveClient.GetActiveCampaignIDs().OrderBy(id => id));
        }
    }
}
