/*
 * Chooses the asset bundle version for this app build. Online, it downloads a text map of bundle
 * version to asset version, takes the exact key match or else the highest key with the same major
 * and minor and a build number not above the current one, sets CurrentAssetVersion, and saves the
 * pair in player prefs. If the network is unreachable or the download fails, it reuses the saved
 * asset version only when it was saved for this same bundle version. Dev environments skip the
 * fallback search and fail; the other paths end by calling Release or Fail.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Networking;
using strange.extensions.command.api;
using System.Collections.Generic;
using Version = System.Version;

namespace BravoNor.Game
{
    public class LoadAssetBundleVersionMapCommand : TimedCommand
    {
        /// <summary>
        /// Appended to the server endpoint to form the map's URL.
        /// </summary>
        private const string ASSET_VERSION_MAPPING_FILE = "AssetVersionAssociations.txt";
        /// <summary>
        /// Written together with the bundle version key below, so the offline path can confirm the
        /// saved asset version belongs to this build.
        /// </summary>
        public const string LAST_KNOWN_ASSET_VERSION_KEY = "LastKnownAssetVersion";
        public const string LAST_KNOWN_BUNDLE_VERSION_KEY = "LastKnownBundleVersion";

        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        [Inject]
        public WebRequestProcessor WebRequestProcessor { private get; set; }

        [Inject]
        public WebRequestFactory WebRequestFactory { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public ManifestDownloadStartSignal ManifestDownloadStartSignal { private get; set; }

        [Inject]
        public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork
        {
            private get;
            set;
        }

        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public PlayerPrefsInterface PlayerPrefsInterface
        {
            private get;
            set;
        }

        /// <summary>
        /// Used by HandleOffline and when saving an exact match; the map lookup in
        /// HandleRequestSuccess reads CurrentBundleVersion.Version directly.
        /// </summary>
        public virtual string GetBundleVersion()
        {
            return CurrentBundleVersion.Version;
        }

        /// <summary>
        /// Only an unreachable network takes the offline path; cellular downloads the map as WiFi
        /// does.
        /// The command is retained only on the download path, because HandleOffline finishes
        /// synchronously.
        /// </summary>
        protected override void OnExecute()
        {
            // Example: an endpoint ending in "/assets" gives
            // ".../assets/AssetVersionAssociations.txt".
            string url = DownloadConfiguration.GetServerEndpointUri() + "/" + ASSET_VERSION_MAPPING_FILE;

            if (NimbleNetwork.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.NotReachable)
            {
                // These args are dispatched only if no usable saved version is found; the code 0
                // marks that no request was made.
                AssetBundleDownloadErrorEventArgs args = new AssetBundleDownloadErrorEventArgs(url, "Offline and no previously known version.", 0);
                HandleOffline(args);
            }
            else
            {
                // Retain keeps the command alive until the web request's success or failure
                // callback ends it with Release or Fail.
                Retain();

                // Dispatched before the request starts, so listeners can react before either
                // callback runs.
                ManifestDownloadStartSignal.Dispatch();

                DownloadFile(url);
            }
        }

        public void DownloadFile(string path)
        {
            // Either callback finishes the retained command; a failure goes to the offline
            // fallback.
            WebRequest request = WebRequestFactory.CreateStringGetRequest(path, HandleRequestSuccess, HandleRequestFailure);
            WebRequestProcessor.Process(request);
        }

        private void HandleRequestSuccess(string response)
        {
            // Keys are bundle versions and values are asset versions, as the lookups and log
            // messages below use them.
            Dictionary<string, string> map = AssetVersionMapReader.ReadFile(response);

            string bundleVersion = CurrentBundleVersion.Version;

            foreach (KeyValuePair<string, string> pair in map)
            {
                if (pair.Key == bundleVersion)
                {
		            // Found a version match for the current bundle
                    CurrentAssetVersion.Version = pair.Value;
		            Logger.LogVerbose("RESOURCE_LOADING", string.Format("Using asset bundle version {0} for app version {1}",pair.Value,pair.Key));

                    // The chosen versions are saved and flushed before Release, so a later offline
                    // start can reuse them.
                    this.PlayerPrefsInterface.SetString(LAST_KNOWN_ASSET_VERSION_KEY, CurrentAssetVersion.Version);
		            this.PlayerPrefsInterface.SetString(LAST_KNOWN_BUNDLE_VERSION_KEY, GetBundleVersion());
                    this.PlayerPrefsInterface.Save();
                    Release();

                    return;
                }
            }

            //local dev and internal-devshared builds (MultiplayerDev and InternalDev environment)
            BuildEnvironment environment = BuildInfoProvider.GetBuildEnvironment();
            // These environments get no fallback: with no exact key match they signal an error and
            // fail.
            if (environment == BuildEnvironment.MultiplayerDev || environment == BuildEnvironment.InternalDev)
            {
                ManifestDownloadErrorSignal.Dispatch(new AssetBundleDownloadErrorEventArgs(ASSET_VERSION_MAPPING_FILE, "No matching version.", 0));
                Fail();
                return;
            }

            // Go through all the keys and look for bundle versions
            
            KeyValuePair<string, string>? foundOlderVersion = null;
            Version foundOlderVersionAndOlder = null;

            // Only Major, Minor and Build are compared below, so Revision is ignored; a two-part
            // string such as "1.4" has Build -1.
            Version currentBundleVersion = new Version(bundleVersion);

            foreach (KeyValuePair<string, string> pair in map)
            {
                Version mapVersion = new Version(pair.Key);

                // Example: current "1.4.7" with keys "1.4.2", "1.4.5", "1.4.9" and "1.3.8" leaves
                // candidates 1.4.2 and 1.4.5, and 1.4.5 wins as the higher build.
                if (mapVersion.Major == currentBundleVersion.Major &&
                    mapVersion.Minor == currentBundleVersion.Minor &&
                    mapVersion.Build <= currentBundleVersion.Build)
                {
                    // A strict greater-than keeps the first candidate enumerated when two keys
                    // share the same build number.
                    if (foundOlderVersionAndOlder == null || mapVersion.Build > foundOlderVersionAndOlder.Build)
                    {
                        foundOlderVersionAndOlder = mapVersion;
                        foundOlderVersion = pair;
                    }
                }
            }

            // No matching bundle version was found in the map
            if (foundOlderVersion == null)
            {
                // Every key was of another major or minor version or had a higher build, so no
                // asset version fits this build.
                ManifestDownloadErrorSignal.Dispatch(new AssetBundleDownloadErrorEventArgs(ASSET_VERSION_MAPPING_FILE, "This build is older than any available asset bundles!", 0));

                Fail();
            }
            else
            {
                // Use fallback
                CurrentAssetVersion.Version = foundOlderVersion.Value.Value;
                // Logs the fallback asset version chosen for the current bundle version.
                Logger.LogVerbose("RESOURCE_LOADING", string.Format("Using asset bundle version {0} for app version {1}", CurrentAssetVersion.Version, bundleVersion));

                this.PlayerPrefsInterface.SetString(LAST_KNOWN_ASSET_VERSION_KEY, CurrentAssetVersion.Version);
		        // bundleVersion is the CurrentBundleVersion.Version read at the start of this
		        // callback.
		        this.PlayerPrefsInterface.SetString(LAST_KNOWN_BUNDLE_VERSION_KEY, bundleVersion);
                this.PlayerPrefsInterface.Save();

                Release();
            }
        }

        private void HandleRequestFailure(BravoNor.Engine.Dtos.ServerErrorResponseDto errorDto)
        {
            // A failed download is treated like being offline, with the server's URL, detail and
            // code as the error to report if no saved version fits.
            HandleOffline(new AssetBundleDownloadErrorEventArgs(errorDto.RequestedUrl, errorDto.ErrorDetail, (int)errorDto.ErrorCode));
        }

        /// <summary>
        /// Reached synchronously from OnExecute without Retain, or from the failure callback after
        /// Retain.
        /// </summary>
        private void HandleOffline(AssetBundleDownloadErrorEventArgs proposedFailureArgs)
        {
            string lastKnownAssetVersion = this.PlayerPrefsInterface.GetString(LAST_KNOWN_ASSET_VERSION_KEY);
            string lastKnownBundleVersion = this.PlayerPrefsInterface.GetString(LAST_KNOWN_BUNDLE_VERSION_KEY);

            string bundleVersion = GetBundleVersion();

            // Example: asset version "A7" saved for bundle "1.4.5"; after updating to "1.4.6" the
            // bundle versions differ, so the command fails instead of reusing "A7".
            if (string.IsNullOrEmpty(lastKnownAssetVersion) || 
                string.IsNullOrEmpty(lastKnownBundleVersion) ||
                lastKnownBundleVersion != bundleVersion)
            {
                Logger.LogError("RESOURCE_LOADING", string.Format("Offline and no last good version for: {0}.", bundleVersion));
                ManifestDownloadErrorSignal.Dispatch(proposedFailureArgs);
                Fail();
            }
            else
            {
                string message = string.Format("Falling back to saved asset version: {0} while offline with CurrentBundleVersion: {1}", lastKnownAssetVersion, bundleVersion);
                Logger.LogVerbose("RESOURCE_LOADING", message);
                // Player prefs are not rewritten because the saved pair already matches this
                // build.
                CurrentAssetVersion.Version = lastKnownAssetVersion;
                Release();
            }
        }
    }
}
