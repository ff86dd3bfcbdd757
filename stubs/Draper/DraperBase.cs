// Stand-in for LanroNix.DraperClient.DraperBase, the Draper ad SDK's client: it keeps every request it is sent in memory, serves a placement's native ads from its file (StreamingAssets/Draper/<placement>.json, an array of ad payloads) and has no interstitial to load or show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
            string file = Path.Combine(UnityEngine.Application.streamingAssetsPath, "Draper", placementName + ".json");
            IEnumerable<JToken> payloads = File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : Enumerable.Empty<JToken>();
            onCompletion(new Queue<DraperNativeUnityAd>(payloads.Select(p => new DraperNativeUnityAd(p.ToString(Formatting.None), null))));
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
