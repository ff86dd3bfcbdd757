// Stand-in for LanroNix.Utilities.GATSClient, the remote-config (GATS) client: keeps the config in its local file and refreshes it from the config server at its URL.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanroNix.Utilities
{
    /// <summary>
    /// The config is JSON: "properties" (name to value), "environments" (environment name to its
    /// own properties) and "sampling" (key to the sampled share, 0 to 1).
    /// </summary>
    public class GATSClient
    {
        public event Action Refreshed;

        private readonly string ThrottleFile;
        private readonly object Http;
        private readonly ILog Logger;
        private readonly string Url;
        private readonly string ThrottleFilePath;
        private JObject Config;

        /// <summary>
        /// http is the game's IHttp, which this assembly cannot name, so its Get is called by name.
        /// </summary>
        public GATSClient(string throttleFile, object http, ILog logger, string url, string throttleFilePath)
        {
            ThrottleFile = throttleFile;
            Http = http;
            Logger = logger;
            Url = url;
            ThrottleFilePath = throttleFilePath;
            if (File.Exists(ThrottleFilePath))
            {
                Config = Parse(File.ReadAllText(ThrottleFilePath));
            }
        }

        public string GetLocalFilePath()
        {
            return ThrottleFilePath;
        }

        public bool IsInitialized()
        {
            return Config != null;
        }

        /// <summary>
        /// Fetches the config from the server; a good answer replaces the local file and raises
        /// Refreshed, anything else keeps the config held.
        /// </summary>
        public void Update()
        {
            if (string.IsNullOrEmpty(Url))
            {
                return;
            }
            MethodInfo get = Http.GetType().GetMethods().First(m => m.Name == "Get" && m.GetParameters().Length == 2);
            MethodInfo onResponse = typeof(GATSClient).GetMethod(nameof(OnResponse), BindingFlags.Instance | BindingFlags.NonPublic);
            Delegate callback = Delegate.CreateDelegate(get.GetParameters()[1].ParameterType, this, onResponse);
            get.Invoke(Http, new object[] { Url, callback });
        }

        public string GetProperty(string key)
        {
            return ReadValue(Config?["properties"] as JObject, key);
        }

        public string GetEnvironmentProperty(string environment, string key)
        {
            return ReadValue(Config?["environments"]?[environment] as JObject, key);
        }

        public double GetSamplingValue(string key, double defaultValue)
        {
            string value = ReadValue(Config?["sampling"] as JObject, key);
            return value == null ? defaultValue : double.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        private void OnResponse(int responseCode, string text)
        {
            JObject config = responseCode == 200 ? Parse(text) : null;
            if (config == null)
            {
                Logger.Error("GATS " + ThrottleFile + ": no config from " + Url + " (" + responseCode + ")");
                return;
            }
            Config = config;
            File.WriteAllText(ThrottleFilePath, text);
            Logger.Debug("GATS " + ThrottleFile + ": refreshed from " + Url);
            Refreshed?.Invoke();
        }

        private JObject Parse(string text)
        {
            try
            {
                return JObject.Parse(text);
            }
            catch (JsonException e)
            {
                Logger.Error("GATS " + ThrottleFile + ": unreadable config: " + e.Message);
                return null;
            }
        }

        private static string ReadValue(JObject section, string key)
        {
            JToken value = section?[key];
            if (value == null || value.Type == JTokenType.Null)
            {
                return null;
            }
            return value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
        }
    }
}
