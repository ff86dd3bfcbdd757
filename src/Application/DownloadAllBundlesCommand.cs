/*
 * Starts a download of the "all_bundles" group unless a stored preference says such a download
 * already finished. The base URI is built from the configured server endpoint, the lower-cased
 * platform bundle folder and the asset version. The screen is kept awake while the request runs.
 * The completion callback restores the sleep setting, dispatches the completion signal and stores
 * the preference, so later runs skip the download.
 */
using System;
using UnityEngine;
using BravoNor.Common;
using BravoNor.Common.AssetBundles;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class DownloadAllBundlesCommand : TimedCommand
	{
		/// <summary>
		/// Sleep timeout saved before the download so that the completion callback can restore it.
		/// </summary>
		protected int DefaultSleepTimeout;

		public DownloadAllBundlesCommand()
		{
		}

		[Inject]
		public AssetBundleDownloader AssetBundleDownloader { private get; set; }

		[Inject]
		public AssetBundleDownloadCompleteSignal DownloadCompleteSignal { private get; set; }

		[Inject]
		public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

		[Inject]
		public PlayerPrefsProvider PlayerPrefs { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		protected override void OnExecute()
		{
			if (PlayerPrefs.GetBool ("PassedDownloadAllBundlesMark", false)) {
				Logger.LogVerbose("DOWNLOADS", "Skipping DownloadAllBundlesCommand since we completed the tutorial.");
				return;
			}

			DefaultSleepTimeout = Screen.sleepTimeout;
            // -1 is Unity's never-sleep value; the device stays awake until the callback resets
            // it.
            Screen.sleepTimeout = -1;

			string serverEndPointUri = DownloadConfiguration.GetServerEndpointUri();

			string platformAssetBundleFolder = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();
			string assetVersion = DownloadConfiguration.GetAssetVersion();

			// For example, endpoint E, folder android and version 3 give "E/android/3/".
			string baseUri = string.Format ("{0}/{1}/{2}/", serverEndPointUri, platformAssetBundleFolder, assetVersion);

			AssetBundleDownloader.RequestBundles(new AssetBundleDownloader.AssetBundleDownloadRequest
			{
				AssetBundleGroupName = "all_bundles",
				BaseUri = baseUri,
				MaxDownloads = DownloadConfiguration.GetMaximumSimultaneousDownloads(),
				Worker = new AssetBundleDownloader.WwwWorker
				{
					Timeout = DownloadConfiguration.GetDownloadTimeout()
				},
				OnDownloadComplete = delegate
				{
					Screen.sleepTimeout = DefaultSleepTimeout;
					DownloadCompleteSignal.Dispatch();
					// Set after the dispatch, so listeners run before the skip flag exists.
					PlayerPrefs.SetBool("PassedDownloadAllBundlesMark", true);
                    return;
				}
			});
		}
	}
}
