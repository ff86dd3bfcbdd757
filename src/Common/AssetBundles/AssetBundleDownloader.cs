/*
 * Downloads a named group of asset bundles through a state machine that handles one request at a
 * time and that an Update coroutine advances every frame. A request first fetches the group's
 * version file and then, only when that version is at least the one stored in player prefs, its
 * .abg contents file. The bundles the cache lacks are then queued and fetched by MaxDownloads
 * worker coroutines that share one queue. Workers report through callbacks and an active-worker
 * count, and the wait state then bails out, waits for Retry, verifies and commits the cache, or
 * hands completion back to the requester.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.ContentDelivery;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Utilities;
using UnityEngine;

using Stopwatch = BravoNor.Utilities.Stopwatch;

namespace BravoNor.Common.AssetBundles
{
    public class AssetBundleDownloader
    {
        /// <summary>
        /// Changed only through SetState, which also runs the entry actions of the new state.
        /// </summary>
        private DownloadState State = DownloadState.WaitingForRequest;

        [Inject]
        public AssetBundleCacheInterface CachingInterface { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public AsyncScheduler AsyncScheduler { private get; set; }

        [Inject]
        public NimbleNetwork NimbleNetwork { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ShowGenericMessageBoxSignal ShowGenericMessageBoxSignal { private get; set; }

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public IReachabilityDetector NetworkReachabilityDetector { private get; set; }

        [Inject]
        public Stopwatch Stopwatch { private get; set; }
		
		/// <summary>
		/// Returns the live error list, which is cleared whenever a metadata or bundle pass begins,
		/// so read it after a failure and before calling Retry.
		/// </summary>
		public List<string> GetErrorMessages()
		{
			return DownloadErrors;
		}

        public AssetBundleDownloader ()
		{
        }

        [PostConstruct]
        public void PostConstruct()
        {
            // Starts the state-machine loop once injection has filled the members it uses; the
            // loop never finishes on its own.
            AsyncScheduler.ScheduleCoroutine(Update());
        }

        public delegate void AbCompleteCallback();

        /// <summary>
        /// One download job: the group name without .abg, the base URI placed before every file
        /// name, the worker count for the bundle phase, the worker type, and whether failures may
        /// be skipped without a retry.
        /// </summary>
        public class AssetBundleDownloadRequest
        {
            public AbCompleteCallback OnDownloadComplete = delegate { };
            public string AssetBundleGroupName;
            public string BaseUri;
            public int MaxDownloads;
            public Worker Worker;
            public bool NonCriticalRequest;
        }

        /// <summary>
        /// Update counts a worker in before scheduling Start and waits for the count to reach zero,
        /// so each Start must drain GetBundleToDownload and call OnWorkerFinished once at the end.
        /// </summary>
        public interface Worker
        {
            IEnumerator Start(AssetBundleDownloader downloader);
        }

        public class WwwWorker : Worker
        {
			public float Timeout = 30.0f;

            public IEnumerator Start(AssetBundleDownloader downloader)
            {
                WorkerDownloadInfo dl;

                while ((dl = downloader.GetBundleToDownload()) != null)
                {
                    Func<WorkerDownloadInfo, WWW> createWww = delegate(WorkerDownloadInfo downloadInfo)
                                                              {
                                                                  if (downloadInfo.IsAssetBundle)
                                                                  {
                                                                      return WWW.LoadFromCacheOrDownload(downloadInfo.Uri, downloadInfo.Version);
                                                                  }

                                                                  return new WWW(downloadInfo.Uri);
                                                              };

                    using (WWW www = createWww(dl))
                    {
                        float lastProgress = www.progress;
						float lastProgressChangeTime = Time.realtimeSinceStartup;

                        // Waits until the request is done or its progress has stayed the same for
                        // Timeout seconds. Every progress change restarts the timer, so a slow but
                        // moving download keeps going, while one stuck at 0.4 for 30 seconds is
                        // abandoned.
                        yield return new WaitWhile(() =>
                        {
							if (lastProgress != www.progress)
							{
								downloader.Logger.LogVerbose("DOWNLOADS", string.Format("Progress on {0} is now {1}", dl.Uri, www.progress));
								lastProgress = www.progress;
							    lastProgressChangeTime = Time.realtimeSinceStartup;
							}

                            return !www.isDone && Time.realtimeSinceStartup - lastProgressChangeTime < Timeout;
                        });

                        if (!www.isDone || !string.IsNullOrEmpty(www.error))
                        {
                            // A timeout leaves error null and gives "Connection failed!". Bundle
                            // items with version 7 get the prefix "Version 7 ", while metadata
                            // items have version 0 and get no prefix.
                            string error = string.Format("{0}{1}", dl.Version == 0 ? "" : ("Version " + dl.Version + " "), www.error != null ? www.error : "Connection failed!");
                            downloader.OnWorkerError(www.url, error);
                        }
                        else
                        {
                            // Bundles pass null text because their result goes into Unity's cache;
                            // metadata callbacks receive the file contents.
                            dl.OnItemDownloaded(dl, dl.IsAssetBundle ? null : www.text);
                        }
                    }
                }

                downloader.OnWorkerFinished();
            }

            private IEnumerator StupidIosDisposeWorkaround(WWW www)
            {
                yield return www;
                www.Dispose();
            }
        }

        /// <summary>
        /// A queued item; Name and Version stay at null and 0 for the two metadata files.
        /// </summary>
        private class WorkerDownloadInfo
        {
            public string Uri;
            public string Name;
            public int Version;
            public bool IsAssetBundle;
            public Action<WorkerDownloadInfo, string> OnItemDownloaded;
        }

        private AssetBundleDownloadRequest PendingRequest;
        /// <summary>
        /// Shared by all workers and rebuilt at the start of each metadata and bundle pass.
        /// </summary>
        private Queue<WorkerDownloadInfo> PendingDownloads;
        private AssetBundleGroup CurrentGroup;
        /// <summary>
        /// Raised by Update before each worker is scheduled and lowered by OnWorkerFinished; zero
        /// means the current pass is over.
        /// </summary>
        private int ActiveWorkerCount;
        private readonly List<string> DownloadErrors = new List<string>();
        /// <summary>
        /// Set once the user accepts downloading over mobile data, and cleared on return to
        /// WaitingForRequest so each request asks again.
        /// </summary>
        private bool ConfirmedCellDataDownload;

        /// <summary>
        /// Parsed from the version file and kept until OnMetadataDownloaded stores it. This works
        /// because the single metadata worker handles the version file before the group file.
        /// </summary>
        private int NewMetadataVersion;
        /// <summary>
        /// The state left on entering the wait state, which tells the wait step whether the
        /// finished workers served the metadata phase or the bundle phase.
        /// </summary>
        private DownloadState PreDownloadState;

        private enum DownloadState
        {
            Invalid,
            WaitingForRequest,
            WaitingForCaching,
            DownloadMetadata,
            StartAssetBundleDownload,
            WaitForDownloadWorkersToFinish,
            WaitingForRetry,
            WaitingToConfirmMobileDownload,
        }

        /// <summary>
        /// Entry actions run after State changes, and some of them call SetState again, so the
        /// state may already differ when this returns.
        /// </summary>
        private void SetState(DownloadState newState)
        {
            Logger.LogVerbose("DOWNLOADS", string.Format("Changing from state {0} to state {1}", State, newState));

            switch (newState)
            {
                case DownloadState.WaitForDownloadWorkersToFinish:
                    PreDownloadState = State;
                    break;
            }

            State = newState;

            switch (State)
            {
                case DownloadState.WaitingForRequest:
                {
                    ConfirmedCellDataDownload = false;
                }
                break;

                case DownloadState.DownloadMetadata:
                {
                    Stopwatch.SnapshotTime();
                    string assetBundleGroupFilename = PendingRequest.AssetBundleGroupName + ".abg";
                    string assetBundleVersionFilename = assetBundleGroupFilename + ".version";
                    DownloadErrors.Clear();
                    PendingDownloads = new Queue<WorkerDownloadInfo>();
                    CurrentGroup = null;
                    // The version file is queued before the group file, so with a single metadata
                    // worker its callback runs first and can clear the queue to skip the group
                    // file.
                    PendingDownloads.Enqueue(new WorkerDownloadInfo()
                                             {
                                                 Uri = AssetBundleHelper.EscapeUrl(PendingRequest.BaseUri + assetBundleVersionFilename),
                                                 IsAssetBundle = false,
                                                 OnItemDownloaded = OnMetadataVersionDownloaded,
                                             });
                    PendingDownloads.Enqueue(new WorkerDownloadInfo()
                                             {
                                                 Uri = AssetBundleHelper.EscapeUrl(PendingRequest.BaseUri + assetBundleGroupFilename),
                                                 IsAssetBundle = false,
                                                 OnItemDownloaded = OnMetadataDownloaded,
                                             });
                }
                break;

                case DownloadState.StartAssetBundleDownload:
                {
                    // WaitingForCaching returns to WaitingForRequest once caching is ready, and
                    // since the request is still set, the pass restarts from metadata.
                    if (!CachingInterface.IsCachingReady)
                    {
                        Logger.LogError("DOWNLOADS", "Trying to download bundles before caching is ready!");
                        SetState(DownloadState.WaitingForCaching);
                        break;
                    }

                    DownloadErrors.Clear();

                    string rootAssetBundleGroupName = PendingRequest.AssetBundleGroupName + ".abg";
                    Logger.LogVerbose("DOWNLOADS", string.Format("Reading {0}", rootAssetBundleGroupName));
                    CurrentGroup = AssetBundleGroupCache.Read<AssetBundleGroup>(rootAssetBundleGroupName);
                    if (CurrentGroup == null)
                    {
                        Logger.LogError("DOWNLOADS", string.Format("Failed read abg for group '{0}'!", rootAssetBundleGroupName));
                        string assetBundleGroupVersionName = "AssetBundleGroupVersion." + rootAssetBundleGroupName;
                        PlayerPrefsProvider.DeleteKey(assetBundleGroupVersionName);
                        SetState(DownloadState.DownloadMetadata);
                        break;
                    }

                    Logger.LogVerbose("DOWNLOADS", "Printing contents for group:");
                    foreach (AssetBundleGroup.Info contentsInfo in CurrentGroup.Contents)
                    {
                        Logger.LogVerbose("DOWNLOADS", string.Format("{0} ({1})", contentsInfo.Name, contentsInfo.Version));
                    }

                    // Only entries whose listed version is not downloaded yet are queued, so 3
                    // missing out of 10 gives 3 items.
                    List<AssetBundleGroup.Info> pendingBundles =
	                    CurrentGroup.Contents.FindAll(bundleInfo => !CachingInterface.IsVersionDownloaded(bundleInfo.Name, bundleInfo.Version));
					
					PendingDownloads = new Queue<WorkerDownloadInfo>(pendingBundles.Count);
					foreach (AssetBundleGroup.Info bundle in pendingBundles)
					{
						PendingDownloads.Enqueue(new WorkerDownloadInfo()
						                         {
							                         Uri = AssetBundleHelper.EscapeUrl(PendingRequest.BaseUri + bundle.Name),
							                         Name = bundle.Name,
							                         Version = bundle.Version,
							                         IsAssetBundle = true,
							                         OnItemDownloaded = OnAssetBundleDownloaded,
						                         });
					}

					Logger.LogVerbose("DOWNLOADS", string.Format("{0} downloads queued out of {1} in group", PendingDownloads.Count, CurrentGroup.Contents.Count));
					
					// Only base URIs starting with "http", in any case, trigger the mobile-data
					// check, and only when something must be fetched; the check can change the
					// state before Update starts any worker.
					if (PendingDownloads.Count > 0 && PendingRequest.BaseUri.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
					{
						DoNetworkCheck();
					}
                }
                break;
            }
        }

        /// <summary>
        /// Accepts one request at a time; a second one arriving while a request is set is logged
        /// and dropped. Update picks the request up while in WaitingForRequest.
        /// </summary>
        public void RequestBundles(AssetBundleDownloadRequest request)
        {
            if (PendingRequest != null)
            {
                Logger.LogError("DOWNLOADS", "Trying to submit a request while one is already in flight! Ignoring new request.");
                return;
            }

            PendingRequest = request;
            SendMetric("Bundles");
        }

        private IEnumerator Update()
        {
            while (true)
            {
                // Invalid forces at least one pass, and the loop repeats while a pass changes
                // State, so a chain of transitions finishes within one frame before yielding.
                DownloadState lastState = DownloadState.Invalid;
                while (lastState != State)
                {
                    lastState = State;
                    switch (State)
                    {
                        case DownloadState.WaitingForRequest:
                        {
                            if (PendingRequest != null)
                            {
                                SetState(DownloadState.DownloadMetadata);
                            }
                        }
                        break;

                        case DownloadState.WaitingForCaching:
                        {
                            if (CachingInterface.IsCachingReady)
                            {
                                SetState(DownloadState.WaitingForRequest);
                            }
                        }
                        break;

                        case DownloadState.DownloadMetadata:
                        {
                            // A single worker for metadata keeps the version file ahead of the
                            // group file.
                            ++ActiveWorkerCount;
                            AsyncScheduler.ScheduleCoroutine(PendingRequest.Worker.Start(this));
                            SetState(DownloadState.WaitForDownloadWorkersToFinish);
                        }
                        break;

                        case DownloadState.StartAssetBundleDownload:
                        {
                            // Start downloading bundles
                            for (int i = 0; i < PendingRequest.MaxDownloads; ++i)
                            {
                                // All MaxDownloads workers share the queue; when it is empty they
                                // find nothing and finish without downloading.
                                ++ActiveWorkerCount;
                                AsyncScheduler.ScheduleCoroutine(PendingRequest.Worker.Start(this));
                            }

                            SetState(DownloadState.WaitForDownloadWorkersToFinish);
                        }
                        break;

                        case DownloadState.WaitForDownloadWorkersToFinish:
                        {
                            // Runs once every worker has finished. Errors lead to bail-out or
                            // retry, leftover queue items restart from metadata, a finished bundle
                            // phase is verified, and a finished metadata phase moves on to
                            // bundles.
                            if (ActiveWorkerCount == 0)
                            {
                                if (DownloadErrors.Count > 0)
                                {
                                    SetRetryStateOrBail();
                                }
                                else
                                {
                                    if (PendingDownloads.Count > 0)
                                    {
                                        Logger.LogError("DOWNLOADS", string.Format("Workers finished for '{0}' without error, but there are still pending downloads!", PendingRequest.AssetBundleGroupName));
                                        // Work is still queued, so the pass restarts from
                                        // metadata and the PreDownloadState check below is
                                        // skipped.
                                        SetState(DownloadState.DownloadMetadata);
                                    }
                                    else if (PreDownloadState == DownloadState.StartAssetBundleDownload)
                                    {
                                        bool error = false;
                                        // Re-checks every entry in the group, not only the queued
                                        // ones, and stages each entry that is downloaded but not
                                        // yet cached as a pending cache entry.
                                        foreach (AssetBundleGroup.Info abInfo in CurrentGroup.Contents)
                                        {
                                            if (!CachingInterface.IsVersionDownloaded(abInfo.Name, abInfo.Version))
                                            {
                                                Logger.LogError("DOWNLOADS", string.Format("Workers finished without error, but {0} is not in cache!", abInfo.Name));
                                                error = true;
                                            }
                                            else if (!CachingInterface.IsVersionCached(abInfo.Name, abInfo.Version))
                                            {
                                                CachingInterface.AddPendingCacheEntry(abInfo.Name, abInfo.Version);
                                            }
                                        }

                                        if (error)
                                        {
                                            // Any missing entry discards the staged entries and
                                            // waits for Retry.
                                            CachingInterface.RevertCacheChanges();
                                            SetState(DownloadState.WaitingForRetry);
                                        }
                                        else
                                        {
                                            // Time elapsed since the DownloadMetadata snapshot,
                                            // scaled by 1000 and sent as milliseconds along with
                                            // the staged entry count.
                                            int duration = (int)(Stopwatch.GetElapsedTime() * 1000);
											SendMetric("Complete", duration, CachingInterface.PendingEntryCount);
											
                                            string abgFilename = PendingRequest.AssetBundleGroupName + ".abg";
                                            string abgVersionKey = "AssetBundleGroupVersion." + abgFilename;
                                            int currentGroupVersion = PlayerPrefsProvider.GetInt(abgVersionKey, -1);
                                            // The group version from player prefs is staged with
                                            // the bundles, so the commit records the group as
                                            // cached too; SetRetryStateOrBail checks this entry
                                            // later.
                                            CachingInterface.AddPendingCacheEntry(abgVersionKey, currentGroupVersion);
                                            CachingInterface.CommitCacheChanges();

                                            // PendingRequest is cleared before the state change
                                            // and the callback, so the callback can submit the
                                            // next request without RequestBundles rejecting it.
                                            AssetBundleDownloadRequest oldRequest = PendingRequest;
                                            PendingRequest = null;

                                            SetState(DownloadState.WaitingForRequest);
                                            oldRequest.OnDownloadComplete();
                                        }
                                    }
                                    else
                                    {
                                        SetState(DownloadState.StartAssetBundleDownload);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }

                yield return null;
            }
        }

        /// <summary>
        /// Gives up without retrying when the request is non-critical or the cache already has a
        /// version entry for the group from an earlier commit. In that case staged changes are
        /// reverted and the request completes anyway; otherwise the state waits in WaitingForRetry.
        /// </summary>
        private void SetRetryStateOrBail()
        {
			// If we have an abg in the cache then we can either ignore failures if they're not necessary for UX.

            string abgFilename = PendingRequest.AssetBundleGroupName + ".abg";
            string abgVersionKey = "AssetBundleGroupVersion." + abgFilename;

            bool abgMightBeCached = CachingInterface.GetCachedVersion(abgVersionKey) != null;
			if (abgMightBeCached || PendingRequest.NonCriticalRequest)
            {
                AssetBundleDownloadRequest oldRequest = PendingRequest;
                PendingRequest = null;

                CachingInterface.RevertCacheChanges();

                SetState(DownloadState.WaitingForRequest);

                oldRequest.OnDownloadComplete();
            }
            else
            {
                SetState(DownloadState.WaitingForRetry);
            }
        }

        /// <summary>
        /// Returns null, which ends the calling worker, once any error is recorded, so the other
        /// workers stop after their current item.
        /// </summary>
        private WorkerDownloadInfo GetBundleToDownload()
        {
            if (DownloadErrors.Count > 0 || PendingDownloads.Count == 0)
            {
                return null;
            }

            return PendingDownloads.Dequeue();
        }

        /// <summary>
        /// Compares the published group version with the stored one, which is -1 when none is
        /// stored. If older, the request completes without downloading; if equal, the group file is
        /// skipped and the pass moves on to bundles; if newer, the group file is fetched next. For
        /// example, stored 12 and published 12 skips the group file, while published 13 fetches it.
        /// </summary>
        private void OnMetadataVersionDownloaded(WorkerDownloadInfo download, string text)
        {
            string abgFilename = PendingRequest.AssetBundleGroupName + ".abg";
            string abgVersionKey = "AssetBundleGroupVersion." + abgFilename;
            int currentGroupVersion = PlayerPrefsProvider.GetInt(abgVersionKey, -1);

            // If parsing fails the method stops here, so the comparisons below do not run.
            if (!int.TryParse(text, out NewMetadataVersion))
            {
                OnWorkerError(download.Uri, string.Format("Failed to parse {0}!", download.Uri));
                // Goes to WaitingForRetry directly, so the wait step and its bail-out for
                // non-critical requests do not run for this failure.
                SetState(DownloadState.WaitingForRetry);
                return;
            }

            Logger.LogVerbose("DOWNLOADS", string.Format("Found version {0}, current version is {1}", NewMetadataVersion, currentGroupVersion));
            if (NewMetadataVersion < currentGroupVersion)
            {
                PendingDownloads.Clear();
                AssetBundleDownloadRequest oldRequest = PendingRequest;
                PendingRequest = null;

                SetState(DownloadState.WaitingForRequest);

                oldRequest.OnDownloadComplete();
            }
            else if (NewMetadataVersion == currentGroupVersion)
            {
                PendingDownloads.Clear();
            }
        }

        /// <summary>
        /// Stores the group file text in the group cache and records the version parsed earlier,
        /// which later version checks compare against.
        /// </summary>
        private void OnMetadataDownloaded(WorkerDownloadInfo download, string text)
        {
            string abgFilename = PendingRequest.AssetBundleGroupName + ".abg";
            string abgVersionKey = "AssetBundleGroupVersion." + abgFilename;

            AssetBundleGroupCache.Write(abgFilename, text);
            PlayerPrefsProvider.SetInt(abgVersionKey, NewMetadataVersion);
        }

        /// <summary>
        /// Only logs consistency checks; the bundle-phase verification in Update decides whether
        /// the download counts.
        /// </summary>
        private void OnAssetBundleDownloaded(WorkerDownloadInfo download, string text)
        {
            Logger.LogVerbose("DOWNLOADS", string.Format("Downloaded {0} to {1}", download.Uri, AssetBundleUtilities.GetPathForBundle(download.Uri, download.Version)));

            if (!CachingInterface.IsVersionDownloaded(download.Name, download.Version))
            {
                Logger.LogError("DOWNLOADS", string.Format("Worker says {0} was downloaded, but it isn't in downloaded!", download.Name));
            }
            if (CachingInterface.IsVersionCached(download.Name, download.Version))
            {
                Logger.LogWarning("DOWNLOADS", string.Format("Downloaded bundle '{0}', but it was already cached!", download.Name));
            }
        }

        /// <summary>
        /// A recorded error stops workers from taking new items and, once they finish, sends the
        /// pass to SetRetryStateOrBail unless the state has already moved on.
        /// </summary>
        private void OnWorkerError(string url, string error)
        {
            Logger.LogError("DOWNLOADS", error);
            DownloadErrors.Add(error);
			
			SendMetric("Failure", 0, 0, url, error);
        }

        private void OnWorkerFinished()
        {
            --ActiveWorkerCount;
        }

        public bool RequestActive()
        {          
            return PendingRequest != null;
		}

        public void AddDownloadCompleteCallback(AbCompleteCallback callback)
        {
            if (PendingRequest == null)
            {
                Logger.LogError("DOWNLOADS", "Tried to add download-complete callback when no request is pending.");
                return;
            }
			
            PendingRequest.OnDownloadComplete += callback;
        }

        public bool NeedsRetry()
        {
            return State == DownloadState.WaitingForRetry;
        }
		
		/// <summary>
		/// Fraction of the group that is no longer queued, so 10 entries with 4 still queued gives
		/// 0.6; cached entries and items still downloading count as done. Returns 0 before the
		/// group is read and once the queue is empty.
		/// </summary>
		public float GetDownloadPercentage()
		{
			if (PendingDownloads == null || PendingDownloads.Count == 0 || CurrentGroup == null)
			{
				return 0.0f;
			}
			
			return 1.0f - (((float)PendingDownloads.Count) / CurrentGroup.Contents.Count);
		}

        /// <summary>
        /// Allowed only while waiting for a retry or for mobile-data confirmation; it restarts from
        /// the metadata step, which clears earlier errors.
        /// </summary>
        public void Retry()
        {
            if (State != DownloadState.WaitingForRetry && State != DownloadState.WaitingToConfirmMobileDownload)
            {
                Logger.LogError("DOWNLOADS", "Retry called at an unexpected time! Ignoring.");
                return;
            }

            SetState(DownloadState.DownloadMetadata);
        }

        private void DoNetworkCheck()
        {
            // Prompts only on the two cellular statuses and only until the user confirms; other
            // non-Wi-Fi statuses continue without asking.
            if (!ConfirmedCellDataDownload && !NimbleNetwork.IsNetworkWifi())
            {
                if (NimbleNetwork.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.ReachableViaWWAN ||
                    NimbleNetwork.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.ReachableViaCarrierDataNetwork)
                {
                    // Switched before the message box is shown, so Update starts no bundle workers
                    // until the user confirms.
                    SetState(DownloadState.WaitingToConfirmMobileDownload);

                    var parameters = new GenericMessageBoxParameters()
                    {
                        ButtonText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_CONFIRM"),
                        MessageText = LocalizationMapper.TranslateString("ASSET_BUNDLE_DOWNLOAD_WARNING"),
                        OnButtonTapped = () =>
                        {
                            // Confirming records the choice and restarts through Retry, so the
                            // second pass skips the prompt.
                            ScreenLoader.PopScreen();
                            ConfirmedCellDataDownload = true;
                            Retry();
                        },
                        ShowBackground = false
                    };

                    ShowGenericMessageBoxSignal.Dispatch(parameters);
                }
            }
        }
		
		/// <summary>
		/// Sends a Patch event only when the metrics client is initialised. It reads the group name
		/// from PendingRequest, so it must run while a request is set; ErrorCode and
		/// DownloadSizeBytes are always 0.
		/// </summary>
		private void SendMetric(string eventType, int downloadDurationMilliseconds = 0, int downloadCount = 0, string assetBundleUrl = null, string errorMessage = null)
		{
			if (!CopernicusClient.IsInitialized())
			{
				Logger.LogVerbose("DOWNLOADS", "Skipping Copernicus reporting due to not CopernicusClient not being ready yet!");
				return;
			}
			
			var payload = CopernicusClient.GetBasePayload();
			
			payload["EventType"] = eventType;
			payload["DownloadDuration"] = downloadDurationMilliseconds;
			payload["DownloadCount"] = downloadCount;
			payload["AssetBundlePath"] = assetBundleUrl;
			payload["ErrorMessage"] = errorMessage;
			payload["AssetBundleVersion"] = CurrentAssetVersion.Version;
			payload["GroupName"] = PendingRequest.AssetBundleGroupName;
			payload["OnWifi"] = NetworkReachabilityDetector.IsOnWifi;
			payload["ErrorCode"] = 0;
			payload["DownloadSizeBytes"] = 0;
			
			CopernicusClient.SendMetric("Patch", payload);
		}
    }
}
