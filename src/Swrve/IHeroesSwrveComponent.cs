using System;
using System.Collections.Generic;

namespace BravoNor.Swrve
{
    /// <summary>
    /// Init must run before other calls; Initialized reports whether it has.
    /// </summary>
    public interface IHeroesSwrveComponent
    {
        //Standard Component Methods
        void Init(string userId, int gameId, string apiKey);
        
        //Rewards Component Methods
        void RealMoneyInAppPurchase(string sku, string currency, int quantity, double price);
        /// <summary>
        /// Virtual currency purchase; unlike RealMoneyInAppPurchase, price here is an integer
        /// amount.
        /// </summary>
        void Purchase(string item, string currency, int quantity, int price);
        void EventGameplayNodeStarted();
        void EventUserUpdate(Dictionary<string, string> userProperties);
        // On completion:
        // 1st dictionary is a record of all campaign resources and all of their values for a given user
        // 2nd dictionary is a record of all campaign resources and all of their diffs for a user (difference between all values and the current user's resource value)
        // final string is the district_id of the user
        void GetUserResourcesDiff(Action<Dictionary<string, Dictionary<string, string>>, Dictionary<string, Dictionary<string, string>>, string> onResult, Action<Exception> onError);
        
        bool Initialized { get; }
        
        /// <summary>
        /// Called before switching identities; continue the switch only from onCompletion.
        /// </summary>
        void PrepareForIdentityChange(Action onCompletion);
    }
}
