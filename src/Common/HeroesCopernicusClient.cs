/*
 * Wraps the telemetry SDK behind the game's client interface: Initialize builds the SDK client
 * from the injected providers, the player-loop component calls Update and SaveQueue, and game code
 * sends metrics built on GetBasePayload. Until Initialize has run, Update and SaveQueue do nothing
 * and SendMetric drops the metric with a warning. The class also acts as the SDK's log, forwarding
 * its messages to the METRICS channel.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Config;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using LanroNix.Utilities;
using Lanronix.Copernicus;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// The game's telemetry client over the Copernicus SDK. Initialize creates the SDK client,
    /// a dropping one when the player has turned usage sharing off; it can be called again when
    /// that setting changes.
    /// </summary>
    public class HeroesCopernicusClient : CopernicusClient, ILog
    {
        /// <summary>
        /// Handed to the file persistor that stores the SDK's queue.
        /// </summary>
        public const string PERSISTOR_PREFIX = "Copernicus_";
        /// <summary>
        /// Passed to the SDK next to the build version; it is a separate value from the build
        /// version.
        /// </summary>
        public const string METRICS_VERSION = "1";

        [Inject]
        public CopernicusFactory CopernicusFactory { private get; set; }

        [Inject]
        public IThrottleProvider ThrottleProvider { private get; set; }

        [Inject]
        public SamplingKeyProvider SamplingKeyProvider { private get; set; }

        [Inject]
        public ServerEnvironment ServerEnvironment { private get; set; }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public DeviceInfoProvider DeviceInfoProvider { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        [Inject]
        public SessionInfoProvider SessionInfoProvider { private get; set; }

        [Inject]
        public SystemInfoProvider SystemInfoProvider { private get; set; }

        [Inject]
        public LocaleProvider LocaleProvider { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        private ICopernicus Copernicus;

        /// <summary>
        /// Each call replaces the previous SDK client, and the usage-sharing flag is read at this
        /// moment, so a later change takes effect only when Initialize is called again.
        /// </summary>
        public void Initialize(MonoBehaviour owningBehavior)
        {
            // FilePaths is set by hand because the persistor is created with new, not by the
            // injector.
            var persistor = new HeroesUnityFilePersistor(PERSISTOR_PREFIX) { FilePaths = FilePaths };
            Copernicus = CopernicusFactory.CreateCopernicus(owningBehavior, ThrottleProvider, ServerEnvironment.GetBaseMetricsUrl(),
                UnityEngine.Application.productName, UnityEngine.Application.platform.ToString(), BuildInfoProvider.GetBuildVersion(),
                METRICS_VERSION, DeviceInfoProvider.GetDeviceId(), this, LocalDataProvider.GetLocalData().EnableUsageSharing,
                persistor, SamplingKeyProvider);
        }

        public bool IsInitialized()
        {
            return Copernicus != null;
        }

        public void Update()
        {
            Copernicus?.Update();
        }

        public void SaveQueue()
        {
            Copernicus?.SaveQueue();
        }

        /// <summary>
        /// A new table on every call, so each metric adds its own fields to its own copy.
        /// </summary>
        public Hashtable GetBasePayload()
        {
            // "Connected" is true for any status other than NotReachable.
            return new Hashtable
            {
                { "SessionID", SessionInfoProvider.GetSessionID() },
                { "Country", LocaleProvider.GetCountryCode() },
                { "OSVersion", SystemInfoProvider.GetOperatingSystemVersion() },
                { "HardwareVersion", SystemInfoProvider.GetDeviceModel() },
                { "Connected", NimbleNetwork.GetNetworkStatus() != NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable }
            };
        }

        /// <summary>
        /// Uses the injected sampling key provider; the three-argument overload lets a caller
        /// sample a metric with a different provider.
        /// </summary>
        public void SendMetric(string inMetricsType, Hashtable inPayload)
        {
            SendMetric(inMetricsType, inPayload, SamplingKeyProvider);
        }

        /// <summary>
        /// A metric sent before Initialize has no client to go to and is dropped.
        /// </summary>
        public void SendMetric(string inMetricsType, Hashtable inPayload, SamplingKeyProvider samplingKeyProvider)
        {
            if (Copernicus == null)
            {
                ChannelLogger.LogWarning("METRICS", "Dropped " + inMetricsType + ": telemetry is not initialized.");
                return;
            }
            Copernicus.SendMetric(inMetricsType, inPayload, samplingKeyProvider);
        }

        /// <summary>
        /// Only callable through an ILog reference, which is how the SDK receives this object in
        /// Initialize.
        /// </summary>
        void ILog.Debug(string message)
        {
            ChannelLogger.LogDebug("METRICS", message);
        }

        void ILog.Error(string message)
        {
            ChannelLogger.LogError("METRICS", message);
        }
    }
}
