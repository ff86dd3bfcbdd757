/*
 * Loads Unity's AssetBundleManifest for the stored manifest version and stores it in
 * AssetBundleHeap. LoadUnityManifestCommand retains itself and asks UnityManifestLoader to load
 * from the URI source a subclass picks, either server or streaming assets. It releases once
 * CompleteSignal reports either a manifest or error arguments. The loader waits for the cache,
 * rejects uncached versions in load-only mode, fetches the platform's manifest bundle, extracts
 * the manifest and unloads the bundle. Failure goes to ManifestDownloadErrorSignal by default; the
 * streaming-assets variant throws instead.
 */
using System;
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
	public class LoadUnityManifestFromServerCommand : LoadUnityManifestCommand
	{
		[Inject]
		public AssetBundleUriCreatorInterface ServerUriCreator { private get; set; }

		public override AssetBundleUriCreatorInterface UriCreator { get { return ServerUriCreator; } }
	}

	public class ExceptionThrowingLoadUnityManifestFromStreamingAssetsCommand : LoadUnityManifestCommand
	{
		[Inject]
		public StreamingAssetsUriCreator StreamingAssetsUriCreator { private get; set; }
		
		public override AssetBundleUriCreatorInterface UriCreator { get { return StreamingAssetsUriCreator; } }

		protected override void PerformFailureBehavior(AssetBundleDownloadErrorEventArgs allegedArgs)
		{
			var message = string.Format("Loading Unity manifest from bootstrap failed. This build is unusable. {0}, {1}, {2}",
				allegedArgs.Uri, allegedArgs.ErrorCode, allegedArgs.ErrorMessage);
			throw new Exception(message);
		}
	}

	public class UnityManifestLoader
	{
		/// <summary>
		/// This signal is shared by every caller of the loader. Each completion dispatches either a
		/// manifest with null args, or null with error args.
		/// </summary>
		public strange.extensions.signal.impl.Signal<AssetBundleManifest, AssetBundleDownloadErrorEventArgs> CompleteSignal =
			new strange.extensions.signal.impl.Signal<AssetBundleManifest, AssetBundleDownloadErrorEventArgs>();

		[Inject]
		public AsyncScheduler AsyncScheduler { private get; set; }

		[Inject]
		public ILastWwwRequestTracker LastWwwRequestTracker { private get; set; }

        [Inject]
        public AssetBundleCacheInterface CachingInterface { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		private const string UNITY_ASSET_BUNDLE_MANIFEST_RESERVED_NAME = "AssetBundleManifest";

		public void DownloadManifest(AssetBundleUriCreatorInterface uriCreator, int version)
		{
			if (AsyncScheduler == null)
			{
				Logger.LogError("DOWNLOADS", "AsyncScheduler is null!");
			}
			if (uriCreator == null)
			{
				Logger.LogError("DOWNLOADS", "AssetBundleUriCreator is null!");
			}
			// Download mode: an uncached version is fetched rather than rejected.
			AsyncScheduler.ScheduleCoroutine(LoadCachedManifestBundle(uriCreator, true, version));
		}
		
		public void LoadManifest(AssetBundleUriCreatorInterface uriCreator, int version)
		{
			AsyncScheduler.ScheduleCoroutine(LoadCachedManifestBundle(uriCreator, false, version));
		}

		private IEnumerator LoadCachedManifestBundle(AssetBundleUriCreatorInterface uriCreator, bool allowDownload, int version)
		{
            // Waits one frame at a time until the cache reports ready, logging a warning on each
            // frame it is not.
            while (!CachingInterface.IsCachingReady)
            {
                Debug.LogWarning("Trying to load Unity manifest before the cache is ready!");
                yield return null;
            }
            
			// The bundle name is the platform's asset bundle folder name in lower case, and it
			// also keys the cache check below.
			string bundleName = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();
			
			string uri = uriCreator.CreateUriFromAssetBundleName(bundleName);
			Logger.LogVerbose("DOWNLOADS", string.Format ("Loading unity manifest version {0} from {1}", version, uri));

			bool needsDownload = !CachingInterface.IsVersionCached(bundleName, version);
			
			// With allowDownload false, an uncached version ends the load with a null manifest and
			// an error, without starting a request.
			if (!allowDownload && needsDownload)
			{
				CompleteSignal.Dispatch (null, new AssetBundleDownloadErrorEventArgs (uri, string.Format (
					"Attempting to load Unity manifest (version {0}) that is not cached.", version), 0));
				yield break;
			}

			// Passing version to LoadFromCacheOrDownload reuses Unity's cached copy of that
			// version when present and downloads it otherwise. The using block disposes the WWW
			// after the manifest is read.
			using (WWW www = WWW.LoadFromCacheOrDownload(uri, version))
			{
				if (LastWwwRequestTracker == null)
				{
					Logger.LogError("DOWNLOADS", "LastWwwRequestTracker is null!");
				}
				LastWwwRequestTracker.LastWwwRequestUrl = uri;

				yield return www;

				if (!string.IsNullOrEmpty(www.error))
				{
					CompleteSignal.Dispatch (null, new AssetBundleDownloadErrorEventArgs (uri, www.error, 0));
					yield break;
				}
			
				AssetBundle bundle = www.assetBundle;

				AssetBundleManifest androidManifest =
					bundle.LoadAsset<AssetBundleManifest>(UNITY_ASSET_BUNDLE_MANIFEST_RESERVED_NAME);

				// A freshly downloaded version is registered as a pending cache entry; a version
				// that was already cached is not added again.
				if (needsDownload)
				{
					CachingInterface.AddPendingCacheEntry(bundleName, version);
				}

				// Unload(false) frees the bundle but keeps assets already loaded from it, so the
				// returned manifest stays usable.
				bundle.Unload(false);

				CompleteSignal.Dispatch (androidManifest, null);
			}
		}
	}

	public abstract class LoadUnityManifestCommand : TimedCommand
	{
		[Inject]
		public UnityManifestLoader UnityManifestLoader { private get; set; }
		
		[Inject]
		public ManifestVersion ManifestVersion { private get; set; }

		[Inject]
		public AssetBundleHeap AssetBundleHeap { private get; set; }

		[Inject]
		public ManifestDownloadErrorSignal ErrorSignal { private get; set; }

		public abstract AssetBundleUriCreatorInterface UriCreator { get; }

		protected virtual void PerformFailureBehavior(AssetBundleDownloadErrorEventArgs allegedArgs)
		{
            ErrorSignal.Dispatch(allegedArgs);
        }

		protected override void OnExecute()
		{
			var version = ManifestVersion.Read();

			// The listener is added before the load is scheduled, and Retain keeps the command
			// open across the asynchronous load.
			Retain();
			UnityManifestLoader.CompleteSignal.AddListener(OnManifestLoadComplete);
			UnityManifestLoader.LoadManifest(UriCreator, version);
		}

		private void OnManifestLoadComplete(AssetBundleManifest manifest, AssetBundleDownloadErrorEventArgs args)
		{
			// Removed first because CompleteSignal is shared, so this command ignores completions
			// from later loads.
			UnityManifestLoader.CompleteSignal.RemoveListener(OnManifestLoadComplete);

			if(manifest == null)
			{
				PerformFailureBehavior(args);
				// Fail and then Release end the command as failed. With the throwing subclass,
				// PerformFailureBehavior throws before either of them runs.
				Fail();
			}
			else
			{
				AssetBundleHeap.Manifest = manifest;
			}

			Release ();
		}
	}
}
