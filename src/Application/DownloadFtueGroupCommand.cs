/*
 * Downloads either the "ftue_bundles" or the "all_bundles" group and holds the command open until
 * the download finishes. Before the request it soft-unloads loaded bundles, unloads unused assets
 * and keeps the screen awake. The completion callback unloads unused assets again, restores the
 * sleep timeout, dispatches the completion signal and releases the command. The request URI is
 * built from the endpoint, the lower-cased platform folder and the asset version.
 */
using System;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.ContentDelivery;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class DownloadFtueGroupCommand : TimedCommand
	{
        protected int DefaultSleepTimeout;

		public DownloadFtueGroupCommand()
		{
		}

        [Inject]
		public AssetBundleHeap AssetBundleHeap { private get; set; }

		[Inject]
		public AssetBundleDownloader AssetBundleDownloader { private get; set; }

		[Inject]
		public AssetBundleDownloadCompleteSignal DownloadCompleteSignal { private get; set; }
			
		[Inject]
		public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }

		[Inject]
		public PlayerPrefsProvider PlayerPrefs { private get; set; }

		protected override void OnExecute()
		{
			// Block this command from exiting until the downloads are complete
			Retain();

            AssetBundleHeap.SoftUnloadAllLoadedBundles();
			ResourceLoader.UnloadUnusedAssets();

            DefaultSleepTimeout = Screen.sleepTimeout;
            Screen.sleepTimeout = -1;

			string bundleGroupName = GetBundleGroupToDownload();
			string serverEndPointUri = DownloadConfiguration.GetServerEndpointUri();

			string platformAssetBundleFolder = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();
			string assetVersion = DownloadConfiguration.GetAssetVersion();

			string baseUri = string.Format ("{0}/{1}/{2}/", serverEndPointUri, platformAssetBundleFolder, assetVersion);
			
			AssetBundleDownloader.AssetBundleDownloadRequest downloadRequest = new AssetBundleDownloader.AssetBundleDownloadRequest
			{
				AssetBundleGroupName = bundleGroupName,
				BaseUri = baseUri,
				MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousDownloads(),
				Worker = new AssetBundleDownloader.WwwWorker
				{
					Timeout = DownloadConfiguration.GetDownloadTimeout()
				},
				OnDownloadComplete = delegate
				{
					ResourceLoader.UnloadUnusedAssets();
					Screen.sleepTimeout = DefaultSleepTimeout;
					DownloadCompleteSignal.Dispatch ();
					// Release comes last; the command stays retained until this callback runs, so
					// a request that never completes keeps it open.
					Release ();
                    return;
				}
			};

			AssetBundleDownloader.RequestBundles(downloadRequest);
		}

		/// <summary>
		/// Picks "all_bundles" when the launch preference asks for every bundle or when the
		/// skip-flag key exists at all, since only HasKey is checked, even a stored false counts;
		/// otherwise picks "ftue_bundles".
		/// </summary>
		private string GetBundleGroupToDownload()
		{
			if (AssetBundlePrefs.DownloadAllBundlesOnLaunch)
			{
				return "all_bundles";	
			}
			
			if (PlayerPrefs.HasKey("PassedDownloadAllBundlesMark"))
			{
				return "all_bundles";
			}

			return "ftue_bundles";
		}
	}
}
