/*
 * Declares a client that receives an IHeroesSwrveComponent through Initialize, fetches user
 * resource diffs asynchronously through an Action<bool>, and reads resource values by ID.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Swrve
{
    public interface IHeroesSwrveClient
    {
        void Initialize(IHeroesSwrveComponent heroesSwrveComponent);
        void GetUserResourcesDiffAsync(Action<bool> onCompletion);
        string GetAssignedValueForAllCampaignResources(string resourceId);
        string GetUsersResourceValue(string resourceId);
        IEnumerable<string> GetActiveCampaignIDs();
        void UserUpdate();
    }
}
