/*
 * When the deploy-all preference is set, loads every bundle from the app's StreamingAssets
 * AssetBundles folder through the same downloader, marked as a non-critical request. The command
 * is retained until the request completes and loaded bundles are soft-unloaded first. The screen
 * is kept awake until the callback restores the saved timeout and releases the command. With the
 * preference off, the command returns at once without retaining.
 */
using System;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.ContentDelivery;
using BravoNor.Utilities;

namespace BravoNor.Application
{
    public class ExtractAllStreamingAssetsBundlesCommand : TimedCommand
    {
        protected int DefaultSleepTimeout;

        public ExtractAllStreamingAssetsBundlesCommand() { }

        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        [Inject]
        public AssetBundleDownloader AssetBundleDownloader { private get; set; }

        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        protected override void OnExecute()
        {
            if (!AssetBundlePrefs.DeployAllBundles) {
                return;
            }

            Retain();

            AssetBundleHeap.SoftUnloadAllLoadedBundles();
            DefaultSleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = -1;

            string baseUri = CreateStreamingAssetsBaseUri();

            AssetBundleDownloader.RequestBundles(new AssetBundleDownloader.AssetBundleDownloadRequest {
                AssetBundleGroupName = "all_bundles",
                NonCriticalRequest = true,
                BaseUri = baseUri,
                MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousDownloads(),
                Worker = new AssetBundleDownloader.WwwWorker {
                    Timeout = DownloadConfiguration.GetDownloadTimeout()
                },
                OnDownloadComplete = () => {
                    Screen.sleepTimeout = DefaultSleepTimeout;
                    Release();
                }
            });
        }

        private string CreateStreamingAssetsBaseUri() {
            string uri = string.Format ("{0}/AssetBundles/", UnityEngine.Application.streamingAssetsPath);

            // Temp fix for Windows file path issue. Part of patch ZH-10187.
            if (!uri.Contains ("file://")) {
                uri = string.Format ("file://{0}", uri);
            }

            return uri;
        }
    }
}
