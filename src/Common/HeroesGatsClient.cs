/*
 * Reads remote configuration through a GATS client created in Initialize, which also relays each
 * refresh to RefreshSignal. Typed getters fetch a raw string and parse it with the invariant
 * culture, so an unparseable value also yields the caller's default. Environment getters read the
 * value stored for the current build environment.
 */
using System.Globalization;
using System.IO;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using LanroNix.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// The game's GATS client. Until Initialize has run, and for keys the config does not hold,
    /// every getter returns its default. The client also serves as the GATS log, on the NET
    /// channel.
    /// </summary>
    public class HeroesGatsClient : GatsClientInterface, ILog
    {
        public const string GATS_FILE = "GatsConfig.json";

        [Inject]
        public GatsFactory GatsFactory { private get; set; }

        [Inject]
        public HttpFactory HttpFactory { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// The signal exists before Initialize, so listeners can subscribe to RefreshSignal early
        /// and still hear refreshes once the client is created.
        /// </summary>
        private readonly Signal Refresh = new Signal();
        private GATSClient Gats;

        public Signal RefreshSignal
        {
            get { return Refresh; }
        }

        public void Initialize(GatsKeyProvider keyProvider)
        {
            // The key is appended directly to the base address with no separator added, so any
            // separator must already end the base address.
            Gats = GatsFactory.CreateGats(GATS_FILE, HttpFactory.CreateUsingOnlyUnity(), this, ServerEnvironment.GetBaseGatsUrl() + keyProvider.GetGatsKey());
            Gats.Refreshed += Refresh.Dispatch;
        }

        public bool IsInitialized()
        {
            // Both checks are needed: the field is set right after Initialize, while the client's
            // own IsInitialized may still be false.
            return Gats != null && Gats.IsInitialized();
        }

        public void Update()
        {
            Gats.Update();
        }

        public GATSClient GetGats()
        {
            return Gats;
        }

        /// <summary>
        /// Known before Initialize, so the default config can be put in place first.
        /// </summary>
        public string GetLocalFilePath()
        {
            return Path.Combine(FilePaths.PersistentDataPath, GATS_FILE);
        }

        /// <summary>
        /// A key without a sampled share in the config is not sampled.
        /// </summary>
        public double GetSamplingValueFor(string key)
        {
            return Gats == null ? 0.0 : Gats.GetSamplingValue(key, 0.0);
        }

        public float GetFloatProperty(string key, float defaultValue)
        {
            float value;
            // The invariant culture makes "1.5" parse as 1.5 on every device, whatever decimal
            // separator the device culture uses.
            return float.TryParse(GetProperty(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public int GetIntegerProperty(string key, int defaultValue)
        {
            return ParseInteger(GetProperty(key), defaultValue);
        }

        public bool GetBooleanProperty(string key, bool defaultValue)
        {
            return ParseBoolean(GetProperty(key), defaultValue);
        }

        public string GetStringProperty(string key, string defaultValue)
        {
            // Only a null value falls back; an empty string from the config is returned as is.
            return GetProperty(key) ?? defaultValue;
        }

        public string GetEnvironmentStringProperty(string key, string defautValue)
        {
            return GetEnvironmentProperty(key) ?? defautValue;
        }

        public int GetEnvironmentIntegerProperty(string key, int defautValue)
        {
            return ParseInteger(GetEnvironmentProperty(key), defautValue);
        }

        public bool GetEnvironmentBooleanProperty(string key, bool defautValue)
        {
            return ParseBoolean(GetEnvironmentProperty(key), defautValue);
        }

        public void Debug(string message)
        {
            ChannelLogger.LogDebug(LogChannels.NET, message);
        }

        public void Error(string message)
        {
            ChannelLogger.LogError(LogChannels.NET, message);
        }

        private string GetProperty(string key)
        {
            return Gats?.GetProperty(key);
        }

        private string GetEnvironmentProperty(string key)
        {
            // The environment name is the enum's ToString, so the config's environment sections
            // must match the build environment value names exactly.
            return Gats?.GetEnvironmentProperty(BuildInfoProvider.GetBuildEnvironment().ToString(), key);
        }

        private static int ParseInteger(string text, int defaultValue)
        {
            int value;
            // Integer style accepts a leading sign and surrounding whitespace but no thousands
            // separators or decimals, so "1,000" or "2.0" yield the default.
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        private static bool ParseBoolean(string text, bool defaultValue)
        {
            bool value;
            // bool.TryParse accepts "true" or "false" in any case, with surrounding whitespace;
            // "1", "yes" and null give the default.
            return bool.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
