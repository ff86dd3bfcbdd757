/*
 * Turns content-delivery signals into analytics events dispatched on
 * SendCopernicusAssetBundleDownloadEventSignal. Initialize must run before the download signals
 * fire, because it creates the factory and subscribes every handler. The only SnapshotTime call is
 * at manifest start, so the stopwatch is not reset when bundle downloads begin.
 * HasSentErrorMessage limits error reports to one until the next manifest start or non-streaming
 * bundle start clears it.
 */
using strange.extensions.signal.impl;

using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.ContentDelivery;

namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// The payload is the downloaded bundle count followed by the total bytes, the order in which
    /// HandleAssetBundleDownloadsFinished reads them.
    /// </summary>
    public class AllAssetBundleDownloadsFinishedSignal : Signal<int,long>
    {
    }
    public class CopernicusAssetBundleDownloadTracker
    {
        CopernicusAssetBundleDownloadEventFactory CopernicusAssetBundleDownloadEventFactory;
        /// <summary>
        /// Set after the first error is reported and cleared when a manifest or bundle download
        /// phase starts.
        /// </summary>
        bool HasSentErrorMessage;

        [Inject]
        public ManifestDownloadStartSignal ManifestDownloadStartSignal { private get; set; }

        [Inject]
        public AssetBundleDownloadBeginSignal AssetBundleDownloadBeginSignal { private get; set; }

        [Inject]
        public AssetBundleDownloadFailedSignal AssetBundleDownloadFailedSignal { private get; set; }

        [Inject]
        public AllAssetBundleDownloadsFinishedSignal AllAssetBundleDownloadsFinishedSignal { private get; set; }

        [Inject]
        public ManifestDownloadErrorSignal ManifestDownloadErrorSignal { private get; set; }

        [Inject]
        public SendCopernicusAssetBundleDownloadEventSignal SendCopernicusAssetBundleDownloadEventSignal { private get; set; }

        [Inject]
        public IReachabilityDetector NetworkReachabilityDetector { private get; set; }

        [Inject]
        public Utilities.Stopwatch Stopwatch { private get; set; }

        public void Initialize()
        {
            CopernicusAssetBundleDownloadEventFactory = new CopernicusAssetBundleDownloadEventFactory();

            ManifestDownloadStartSignal.AddListener(HandleAssetBundleManifestDownloadStarted);
            AssetBundleDownloadBeginSignal.AddListener(HandleAssetBundleDownloadsStarted);
            AllAssetBundleDownloadsFinishedSignal.AddListener(HandleAssetBundleDownloadsFinished);
            ManifestDownloadErrorSignal.AddListener(HandleDownloadError);
            // Manifest errors and bundle failures share one handler, so together they produce at
            // most one report per phase.
            AssetBundleDownloadFailedSignal.AddListener(HandleDownloadError);
        }

        void HandleAssetBundleManifestDownloadStarted()
        {
            Stopwatch.SnapshotTime();
            HasSentErrorMessage = false;
            var assetBundleEvent = CopernicusAssetBundleDownloadEventFactory.CreateEventForManifestDownloadStart(CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi);
            SendCopernicusAssetBundleDownloadEventSignal.Dispatch(assetBundleEvent);
        }

        void HandleDownloadError(AssetBundleDownloadErrorEventArgs errorArgs)
        {
            if (CanSendErrorMessage())
            {
                var assetBundleEvent = CopernicusAssetBundleDownloadEventFactory.CreateEventForDownloadFailure(CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi,
                    errorArgs.Uri, errorArgs.ErrorMessage, errorArgs.ErrorCode);
                SendCopernicusAssetBundleDownloadEventSignal.Dispatch(assetBundleEvent);
                HasSentErrorMessage = true;
            }
        }

        /// <summary>
        /// Loads from streaming assets produce no Bundles event and leave the error flag as it was.
        /// </summary>
        void HandleAssetBundleDownloadsStarted(AssetBundleDownloadBeginArgs args)
        {
            if (!args.LoadingFromStreamingAssets)
            {
                HasSentErrorMessage = false;
                var assetBundleEvent = CopernicusAssetBundleDownloadEventFactory.CreateEventForAssetBundleDownloadStart(CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi);
                SendCopernicusAssetBundleDownloadEventSignal.Dispatch(assetBundleEvent);
            }
        }

        void HandleAssetBundleDownloadsFinished(int downloadedBundleCount, long totalBytes)
        {
            // The elapsed time is scaled by 1000 and truncated by the int cast, so 2.5 becomes
            // 2500 and 1.2345 becomes 1234.
            var assetBundleEvent = CopernicusAssetBundleDownloadEventFactory.CreateEventForAssetBundleDownloadComplete(CurrentAssetVersion.Version, NetworkReachabilityDetector.IsOnWifi,
                (int) (Stopwatch.GetElapsedTime() * 1000), downloadedBundleCount, totalBytes);
            SendCopernicusAssetBundleDownloadEventSignal.Dispatch(assetBundleEvent);
        }

        bool CanSendErrorMessage()
        {
            return !HasSentErrorMessage;
        }
    }
}
