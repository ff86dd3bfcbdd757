using System;
using UnityEngine;

namespace BravoNor.NetworkRequest
{
    /// <summary>
    /// Base URLs of the game's servers, all under one server address: the GAME_SERVER_URL
    /// environment variable when set, else GameServerUrl in the ServerSettings resource. Every base
    /// URL but the multiplayer one ends with a slash, as the callers append paths without one.
    /// </summary>
    public class ServerEnvironment
    {
        public const string SERVER_URL_VARIABLE = "GAME_SERVER_URL";
        public const string SETTINGS_RESOURCE = "ServerSettings";

        private string ServerUrl;

        public virtual string GetBasePersistenceUrl()
        {
            return GetServerUrl() + "persistence/";
        }

        public virtual string GetBaseQuestsUrl()
        {
            return GetServerUrl() + "quests/";
        }

        public virtual string GetBaseCraftingUrl()
        {
            return GetServerUrl() + "crafting/";
        }

        public virtual string GetBaseMultiplayerUrl()
        {
            return GetServerUrl() + "multiplayer";
        }

        public virtual string GetBaseGatsUrl()
        {
            return GetServerUrl() + "gats/";
        }

        /// <summary>
        /// Where telemetry would be posted; the telemetry stand-in keeps its metrics in memory and
        /// posts nothing.
        /// </summary>
        public virtual string GetBaseMetricsUrl()
        {
            return GetServerUrl() + "metrics/";
        }

        private string GetServerUrl()
        {
            if (ServerUrl == null)
            {
                string url = Environment.GetEnvironmentVariable(SERVER_URL_VARIABLE);
                if (string.IsNullOrEmpty(url))
                {
                    var settings = Resources.Load(SETTINGS_RESOURCE) as TextAsset;
                    if (settings == null)
                    {
                        throw new InvalidOperationException("No server address: set " + SERVER_URL_VARIABLE + " or ship Resources/" + SETTINGS_RESOURCE);
                    }
                    url = JsonUtility.FromJson<ServerSettings>(settings.text).GameServerUrl;
                }
                ServerUrl = url.EndsWith("/") ? url : url + "/";
            }
            return ServerUrl;
        }

        [Serializable]
        private class ServerSettings
        {
            public string GameServerUrl;
        }
    }
}
