using System;
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Holds the player's A/B campaign resources as last fetched: the values of all the player's
    /// resources and those the active campaigns assign. Until fetched there are none.
    /// </summary>
    public class HeroesSwrveClient : IHeroesSwrveClient
    {
        private Dictionary<string, Dictionary<string, string>> UserResources = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, Dictionary<string, string>> CampaignResources = new Dictionary<string, Dictionary<string, string>>();

        [Inject]
        public IHeroesSwrveComponent HeroesSwrveComponent { private get; set; }

        /// <summary>
        /// The injected component serves until another is given here.
        /// </summary>
        public void Initialize(IHeroesSwrveComponent heroesSwrveComponent)
        {
            HeroesSwrveComponent = heroesSwrveComponent;
        }

        public void GetUserResourcesDiffAsync(Action<bool> onCompletion)
        {
            HeroesSwrveComponent.GetUserResourcesDiff((all, assigned, districtId) =>
            {
                UserResources = all;
                CampaignResources = assigned;
                onCompletion(true);
            }, error => onCompletion(false));
        }

        /// <summary>
        /// The value the active campaigns assign to this attribute, joined with commas when several
        /// campaigns do; empty when none does.
        /// </summary>
        public string GetAssignedValueForAllCampaignResources(string resourceId)
        {
            return JoinValues(CampaignResources, resourceId);
        }

        public string GetUsersResourceValue(string resourceId)
        {
            return JoinValues(UserResources, resourceId);
        }

        public IEnumerable<string> GetActiveCampaignIDs()
        {
            return CampaignResources.Keys.ToList();
        }

        /// <summary>
        /// Reports the campaigns the player is in as a user property.
        /// </summary>
        public void UserUpdate()
        {
            HeroesSwrveComponent.EventUserUpdate(new Dictionary<string, string> { { "ab_campaigns", string.Join(",", GetActiveCampaignIDs().OrderBy(id => id)) } });
        }

        private static string JoinValues(Dictionary<string, Dictionary<string, string>> resources, string attribute)
        {
            return string.Join(",", resources.OrderBy(pair => pair.Key)
                .Where(pair => pair.Value.ContainsKey(attribute)).Select(pair => pair.Value[attribute]));
        }
    }
}
