/*
 * Brings the locally cached manifest data up to the version offered by a URI creator, through a
 * chain of HTTP callbacks. UpdateManifest fetches the version file; OnVersionReceived either
 * finishes at once when a usable local copy is at least as new, or fetches the AssetPathsManifest,
 * which is written to disk before UnityManifestLoader fetches the Unity manifest. Each handled
 * outcome ends in one CompleteSignal dispatch, carrying the version on success or null plus error
 * arguments on failure. ReceivedVersionText carries the version text from the first callback to
 * the last. Callers add a listener before calling UpdateManifest and remove it in their handler;
 * ManifestVersion is written by them, not here.
 */
using System;
using strange.extensions.signal.impl;
using strange.extensions.injector.api;

using BravoNor.Utilities;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.Game;

using UnityEngine;

namespace BravoNor.ContentDelivery
{
    public class ManifestUpdater
    {
        // When this signal is dispatched, either the update succeeed (int version != null)
        // or it failed (int version == null)
        public Signal<int?, AssetBundleDownloadErrorEventArgs> CompleteSignal = new Signal<int?, AssetBundleDownloadErrorEventArgs>();

        // Kept as a field so we can parse it as an int later
        private string ReceivedVersionText;

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public FileSystem FileSystem { private get; set; }

        [Inject]
        public HttpFactory HttpFactory { private get; set; }

        [Inject]
        public UnityManifestLoader UnityManifestLoader { private get; set; }

        [Inject]
        public AssetBundleCacheInterface CachingInterface { private get; set; }

        [Inject]
        public ManifestVersion ManifestVersion { private get; set; }

        [Inject]
        public FilePaths FilePaths { private get; set; }

        /// <summary>
        /// Any exception from ManifestVersion.Read is swallowed and returned as null, which
        /// SomeManifestExistsLocally treats as no local manifest.
        /// </summary>
        public int? GetCurrentManifestVersion()
        {
            try
            {
                return ManifestVersion.Read();
            }
            catch (Exception)
            {
                return null;
            }
        }

        // Returns whether we have enough bundle data to play _any_ version of the game
        public bool SomeManifestExistsLocally()
        {
            // All three checks must pass: a stored version, that version's Unity manifest in the
            // bundle cache under the platform folder name, and the AssetPathsManifest file for
            // that version on disk.
            var currentVersion = GetCurrentManifestVersion();
            if(currentVersion == null)
            {
                return false;
            }

            Logger.LogVerbose(LogChannels.DOWNLOADS, $"Manifest verison {currentVersion.Value} exists locally");
            // The cache key is the platform bundle folder name in lowercase, so a folder reported
            // as "Android" is looked up as "android".
            var platformName = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();
            var version = (int) currentVersion;

            // The short-circuit skips the cache query while caching is not ready, so a call made
            // that early reports no local manifest even if the data is cached.
            if(!CachingInterface.IsCachingReady || !CachingInterface.IsVersionCached(platformName, version))
            {
                Logger.LogVerbose(LogChannels.DOWNLOADS, $"Unity manifest not cached (name: {platformName}, caching ready: {CachingInterface.IsCachingReady})");
                return false;
            }

            var assetBundlePathsManifestLocalCachePath = FilePaths.GetAssetBundlePathsManifestLocalCachePath(version);
            var pathsExists = FileSystem.FileExists(assetBundlePathsManifestLocalCachePath);
            Logger.LogVerbose(LogChannels.DOWNLOADS, $"AssetPathsManifest present at { assetBundlePathsManifestLocalCachePath }? {pathsExists}");

            return pathsExists;
        }

        public void UpdateManifest(AssetBundleUriCreatorInterface uriCreator)
        {
            // The version folder is created before any download; an existing folder is left as it
            // is.
            var versionPath = AssetBundleManifestVersionPathsProvider.GetManifestVersionFolder();
            if(!FileSystem.DirectoryExists(versionPath))
            {
                FileSystem.CreateDirectory(versionPath);
            }

            // The version file comes through the same creator as everything else, so the creator
            // passed in decides where the version is read from.
            var versionFileUri = uriCreator.CreateUriFromAssetBundleName("manifest_version");
            var http = HttpFactory.CreateUsingOnlyUnity();
            http.Get(versionFileUri, (responseCode, text) => OnVersionReceived(versionFileUri, responseCode, text, uriCreator));
        }

        private void OnVersionReceived(string versionUri, int versionResponseCode, string versionText, AssetBundleUriCreatorInterface uriCreator)
        {
            // Any status outside 200 to 299 fails the whole update, with the response body passed
            // on as the error message.
            if(!RequestSucceeded(versionResponseCode))
            {
                var message = $"Manifest version file failed to download from {versionUri} with error: {versionResponseCode} - {versionText}";
                Logger.LogWarning(LogChannels.DOWNLOADS, message);
                Fail(versionUri, versionText, versionResponseCode);
                return;
            }

            var currentVersion = GetCurrentManifestVersion();
            var receivedVersion = ManifestVersion.Parse(versionText);
            // The download is skipped only when a usable local copy exists and its version is not
            // older: local 41 with server 41 skips, local 41 with server 42 downloads. A null
            // currentVersion never reaches the comparison as true, since SomeManifestExistsLocally
            // already returns false for it.
            if(SomeManifestExistsLocally() && currentVersion >= receivedVersion)
            {
                Logger.LogVerbose(LogChannels.DOWNLOADS, $"Skipping download because verison {currentVersion.Value} already present");

                // The local version is reported, not the received one, so local 43 against server
                // 42 completes with 43.
                CompleteSignal.Dispatch(currentVersion, null);
                return;
            }
            // Kept for OnUnityManifestComplete, which parses it again to report the version on
            // success.
            ReceivedVersionText = versionText;

            var assetPathsManifestUri = uriCreator.CreateUriFromAssetBundleName("AssetPathsManifest");
            Logger.LogVerbose(LogChannels.DOWNLOADS, $"Downloading asset paths manifest from {assetPathsManifestUri}");
            var http = HttpFactory.CreateUsingOnlyUnity();
            http.Get(assetPathsManifestUri, (responseCode, text) => OnAssetPathsManifestReceived(receivedVersion, assetPathsManifestUri, responseCode, text, uriCreator));
        }

        private void OnAssetPathsManifestReceived(int version, string uri, int responseCode, string text, AssetBundleUriCreatorInterface uriCreator)
        {
            // A new AssetPathsManifest is available. Cache it to disk; we need to dig into the 
            // bundles immediately, so we can't wait for later to download it
            if(!RequestSucceeded(responseCode))
            {
                var message = $"AssetPathsManifest failed to download from {uri} with error: {responseCode} - {text}";
                Logger.LogWarning(LogChannels.NET, message);
                Fail(uri, text, responseCode);
                return;
            }

            // Written to the same per-version path that SomeManifestExistsLocally checks, which is
            // what later lets this version count as present locally.
            var folder = FilePaths.GetAssetBundlePathsManifestLocalCacheFolder(version);
            var file = FilePaths.GetAssetBundlePathsManifestLocalCachePath(version);
            try
            {
                FileSystem.CreateDirectory(folder);
                FileSystem.WriteAllTextToFile(file, text);
            }
            catch(Exception e)
            {
                Logger.LogError(LogChannels.DOWNLOADS, $"Couldn't cache asset paths manifest version {version} to disk at path {file}, exception: {e.Message}");
                // A failed disk write is reported with error code 0, the default of Fail.
                Fail(uri, e.Message);
                return;
            }

            // The listener is added before the download starts, so even a completion dispatched
            // during DownloadManifest reaches the handler.
            UnityManifestLoader.CompleteSignal.AddListener(OnUnityManifestComplete);
            UnityManifestLoader.DownloadManifest(uriCreator, version);
        }

        private void OnUnityManifestComplete(AssetBundleManifest manifest, AssetBundleDownloadErrorEventArgs args)
        {
            // Removed first, so this handler runs once per download and later downloads on the
            // same loader do not call back into this updater.
            UnityManifestLoader.CompleteSignal.RemoveListener(OnUnityManifestComplete);

            if(manifest == null)
            {
                Fail(args.Uri, args.ErrorMessage, args.ErrorCode);
            }
            else
            {
                // Cache changes are committed only once the Unity manifest has arrived; on failure
                // nothing is committed.
                CachingInterface.CommitCacheChanges();
                // Parsed the same way as when the version file was received.
                CompleteSignal.Dispatch(ManifestVersion.Parse(ReceivedVersionText), null);
            }
        }

        private void Fail(string uri, string errorMessage, int errorCode = 0)
        {
            // Every failure reaches listeners the same way: a null version plus the URI, message
            // and code of the step that failed.
            CompleteSignal.Dispatch(null, new AssetBundleDownloadErrorEventArgs(uri, errorMessage, errorCode));
        }

        // We just want to know if the response's fine.
        private static bool RequestSucceeded(int responseCode)
        {
            // For example 200 and 204 pass, while 304, 404, 0 or a negative code all count as
            // failure.
            return 200 <= responseCode && responseCode < 300;
        }
    }
}
