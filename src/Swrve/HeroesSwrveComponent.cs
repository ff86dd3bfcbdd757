/*
 * Sends the game's events and user properties through the Swrve SDK singleton, fetches user
 * resource diffs, and shuts the SDK down before an identity change. The events are real-money and
 * virtual purchases and gameplay node starts. Every member reads SwrveSDK.Instance at the moment
 * of the call instead of keeping a reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SwrveUnity;

namespace BravoNor.Swrve
{
    /// <summary>
    /// The game's events and A/B resource queries, sent through the Swrve SDK.
    /// </summary>
    public class HeroesSwrveComponent : IHeroesSwrveComponent
    {
        private SwrveSDK Sdk
        {
            get { return SwrveSDK.Instance; }
        }

        public bool Initialized
        {
            get { return Sdk.Initialised; }
        }

        public void Init(string userId, int gameId, string apiKey)
        {
            // The SDK takes the game id and key before the user id, the reverse of this method's
            // parameter order.
            Sdk.Init(gameId, apiKey, userId);
        }

        public void RealMoneyInAppPurchase(string sku, string currency, int quantity, double price)
        {
            // The real-money cost uses the invariant culture, so 4.99 is sent as "4.99" whatever
            // the device locale.
            Sdk.NamedEvent("iap", new Dictionary<string, string>
            {
                { "product_id", sku }, { "local_currency", currency }, { "quantity", quantity.ToString() },
                { "cost", price.ToString(CultureInfo.InvariantCulture) }
            });
        }

        public void Purchase(string item, string currency, int quantity, int price)
        {
            Sdk.NamedEvent("purchase", new Dictionary<string, string>
            {
                { "item", item }, { "currency", currency }, { "quantity", quantity.ToString() }, { "cost", price.ToString() }
            });
        }

        public void EventGameplayNodeStarted()
        {
            Sdk.NamedEvent("Gameplay.NodeStarted", null);
        }

        public void EventUserUpdate(Dictionary<string, string> userProperties)
        {
            Sdk.UserUpdate(userProperties);
        }

        public void GetUserResourcesDiff(Action<Dictionary<string, Dictionary<string, string>>, Dictionary<string, Dictionary<string, string>>, string> onResult, Action<Exception> onError)
        {
            // Both callbacks pass straight through; HeroesSwrveClient stores the two dictionaries
            // it gets from onResult.
            Sdk.GetUserResourcesDiff(onResult, onError);
        }

        /// <summary>
        /// The session of the old identity ends before the switch goes on.
        /// </summary>
        public void PrepareForIdentityChange(Action onCompletion)
        {
            // Shutdown runs only on an initialized SDK; the completion callback runs either way,
            // before this method returns.
            if (Initialized)
            {
                Sdk.Shutdown();
            }
            onCompletion();
        }
    }
}
