// Stand-in for LanroNix.DraperClient.DraperBase, the Draper ad SDK's client: it keeps every request it is sent in memory and answers as the ad service does when it has nothing to show (no ads, nothing loaded, nothing shown).
using System;
using System.Collections.Generic;

namespace LanroNix.DraperClient
{
    public class DraperBase
    {
        public class Request
        {
            public string Kind;
            public string PlacementName;
            public Dictionary<string, string> Attributes;
        }

        public readonly List<Request> Requests = new List<Request>();

        public void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            Record("GetAds", placementName, attributes);
            onCompletion(new Queue<DraperNativeUnityAd>());
        }

        public void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback, int timeoutSeconds)
        {
            Record("Load", placementName, attributes);
            hasLoadedCallback(false);
        }

        public void Show(ShowCompletedDelegate showCompletedDelegate)
        {
            Record("Show", null, null);
            showCompletedDelegate(false);
        }

        private void Record(string kind, string placementName, Dictionary<string, string> attributes)
        {
            Requests.Add(new Request
            {
                Kind = kind,
                PlacementName = placementName,
                Attributes = attributes == null ? null : new Dictionary<string, string>(attributes)
            });
        }
    }
}
