/*
 * Prepares the game from the bundles shipped in streaming assets. It runs ManifestUpdater against
 * StreamingAssetsUriCreator; when that returns a version different from the one stored before it
 * ran, it loads the AssetPathsManifest, hands it to the asset path provider, loads the Unity
 * manifest, and then requests the "bootstrap" bundle group from the streaming assets folder. The
 * command stays retained across these callbacks and releases either when the version is unchanged
 * or after the bundles finish and the new version is written. Every failure throws, because Fail
 * is overridden to do so.
 */
using System;

using UnityEngine;
using strange.extensions.injector.api;

using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.ContentDelivery
{
    public class PrepareFromStreamingAssetsBootstrapCommand : TimedCommand
    {
        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public StreamingAssetsUriCreator StreamingAssetsUriCreator { private get; set; }

        [Inject]
        public ManifestUpdater ManifestUpdater { private get; set; }

        [Inject]
        public ManifestVersion ManifestVersion { private get; set; }

        [Inject]
        public AssetPathsManifestLoader AssetPathsManifestLoader { private get; set; }

        [Inject]
        public UnityManifestLoader UnityManifestLoader { private get; set; }

        [Inject]
        public AssetPathProviderInterface AssetPathProvider { private get; set; }

        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }

        /// <summary>
        /// ExistingVersion is read before the update starts, so it reflects the stored version as
        /// it was when the command began.
        /// </summary>
        private int? ExistingVersion;
        private int NewVersion;

        /// <summary>
        /// Every failure path runs the base failure handling and then throws, so the exception
        /// surfaces from whichever callback called Fail.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            throw new Exception("Prep-from-bootstrap failed. This build is unusable.");
        }

        protected override void OnExecute()
        {
            ExistingVersion = ManifestUpdater.GetCurrentManifestVersion();

            Retain();
            ManifestUpdater.CompleteSignal.AddListener(OnManifestUpdateComplete);
            ManifestUpdater.UpdateManifest(StreamingAssetsUriCreator);
        }

        private void OnManifestUpdateComplete(int? newVersion, AssetBundleDownloadErrorEventArgs args)
        {
            ManifestUpdater.CompleteSignal.RemoveListener(OnManifestUpdateComplete);

            if(newVersion == null)
            {
                // Something went wrong with getting the manifest (not bundles). Most likely the game just won't run.
                Logger.LogError(LogChannels.RESOURCE_LOADING, $"ManifestUpdateError: from {args.Uri} - {args.ErrorCode}, {args.ErrorMessage}");
                Fail();
            }
            else
            {
                NewVersion = (int) newVersion;
                // A missing stored version counts as 0. Because ManifestUpdater reports the local
                // version whenever a usable local copy is at least as new, equality also covers a
                // cache newer than streaming assets: stored 15, streaming 12, updater returns 15,
                // command releases. Stored 12 and streaming 15 gives 15, which differs, so the
                // full load runs.
                if(NewVersion == (ExistingVersion ?? 0))
                {
                    Logger.LogDebug(LogChannels.RESOURCE_LOADING, "Cached manifest is newer than the one in streaming assets");
                    Release(); // We've already downloaded the appropriate streaming assets, don't grab the likely-outdated manifest
                    return;
                }

                Logger.LogDebug(LogChannels.RESOURCE_LOADING, "Version updated successfully");
                // A null result means the asset paths manifest for NewVersion could not be loaded,
                // and the command fails.
                var assetPathsManifest = AssetPathsManifestLoader.LoadManifest(NewVersion);

                if(assetPathsManifest == null)
                {
                    Logger.LogError(LogChannels.RESOURCE_LOADING, "AssetPathsManifest failed");
                    Fail();
                }
                else
                {
                    // The path provider receives the asset paths manifest before the Unity
                    // manifest and bundles are loaded.
                    AssetPathProvider.SetAssetPathsManifest(assetPathsManifest);

                    Logger.LogDebug(LogChannels.RESOURCE_LOADING, $"AssetPathsManifest loaded successfully; loading unity manifest with version { NewVersion }");
                    UnityManifestLoader.CompleteSignal.AddListener(OnUnityManifestLoadComplete);
                    UnityManifestLoader.DownloadManifest(StreamingAssetsUriCreator, NewVersion);
                }
            }
        }

        private void OnUnityManifestLoadComplete(AssetBundleManifest unityManifest, AssetBundleDownloadErrorEventArgs args)
        {
            UnityManifestLoader.CompleteSignal.RemoveListener(OnUnityManifestLoadComplete);

            if(unityManifest == null)
            {
                Logger.LogError(LogChannels.RESOURCE_LOADING, $"UnityManifestError: from {args.Uri} - {args.ErrorCode}, {args.ErrorMessage}");
                Fail();
            }
            else
            {
                Logger.LogDebug(LogChannels.RESOURCE_LOADING, "UnityManifest downloaded successfully");

                var dir = UnityEngine.Application.streamingAssetsPath + "/AssetBundles/";
                if(!dir.Contains("file://"))
                {
                    dir = "file://" + dir;
                }

                // Release happens only inside OnDownloadComplete, so the sequence waits for the
                // whole bootstrap group, and the version is written just before that, so the next
                // run finds ExistingVersion equal and skips the load.
                var request = new AssetBundleDownloader.AssetBundleDownloadRequest()
                {
                    AssetBundleGroupName = "bootstrap",
                    BaseUri = dir,
                    MaxDownloads = 4,
                    Worker = new AssetBundleDownloader.WwwWorker(),
                    OnDownloadComplete = () =>
                    {
                        // Committing this value marks the manifest as clean.
                        ManifestVersion.Write(NewVersion.ToString());
                        Release();
                    }
                };

                AssetBundleDownloader.RequestBundles(request);
            }
        }
    }
}
