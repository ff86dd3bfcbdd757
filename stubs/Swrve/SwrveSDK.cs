// Stand-in for SwrveUnity.SwrveSDK, the Swrve analytics and A/B testing SDK: keeps the events and user properties it is sent in memory; the user's campaign resources are whatever is held here (none unless set).
using System;
using System.Collections.Generic;

namespace SwrveUnity
{
    public class SwrveSDK
    {
        public static readonly SwrveSDK Instance = new SwrveSDK();

        public bool Initialised { get; private set; }
        public int AppId { get; private set; }
        public string UserId { get; private set; }
        public readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();
        public readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

        /// <summary>
        /// resource id → attribute → value, for all the user's resources and for the values the
        /// user's campaigns assign.
        /// </summary>
        public readonly Dictionary<string, Dictionary<string, string>> UserResources = new Dictionary<string, Dictionary<string, string>>();
        public readonly Dictionary<string, Dictionary<string, string>> UserResourcesDiff = new Dictionary<string, Dictionary<string, string>>();
        public string DistrictId = string.Empty;

        public void Init(int appId, string apiKey, string userId)
        {
            AppId = appId;
            UserId = userId;
            Initialised = true;
        }

        public void NamedEvent(string name, Dictionary<string, string> payload)
        {
            Events.Add(new KeyValuePair<string, Dictionary<string, string>>(name, payload ?? new Dictionary<string, string>()));
        }

        public void UserUpdate(Dictionary<string, string> attributes)
        {
            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                UserProperties[attribute.Key] = attribute.Value;
            }
        }

        public void GetUserResourcesDiff(Action<Dictionary<string, Dictionary<string, string>>, Dictionary<string, Dictionary<string, string>>, string> onResult, Action<Exception> onError)
        {
            if (!Initialised)
            {
                onError(new InvalidOperationException("Swrve is not initialised"));
                return;
            }
            onResult(Copy(UserResources), Copy(UserResourcesDiff), DistrictId);
        }

        /// <summary>
        /// Ends the session of the current user: queued events are dropped with it.
        /// </summary>
        public void Shutdown()
        {
            Events.Clear();
            UserProperties.Clear();
            UserId = null;
            Initialised = false;
        }

        private static Dictionary<string, Dictionary<string, string>> Copy(Dictionary<string, Dictionary<string, string>> resources)
        {
            Dictionary<string, Dictionary<string, string>> copy = new Dictionary<string, Dictionary<string, string>>();
            foreach (KeyValuePair<string, Dictionary<string, string>> resource in resources)
            {
                copy[resource.Key] = new Dictionary<string, string>(resource.Value);
            }
            return copy;
        }
    }
}
