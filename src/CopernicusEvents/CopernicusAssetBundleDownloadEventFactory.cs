/*
 * Builds download analytics events for four stages, Manifest, Bundles, Complete and Failure,
 * setting EventType and the fields that stage carries. Every event records the asset bundle
 * version and whether the device is on Wi-Fi. Only Complete carries duration, count and size, and
 * only Failure carries URL, message and code, so on other events those fields stay null or zero.
 */
namespace BravoNor.CopernicusEvents
{
    public class CopernicusAssetBundleDownloadEventFactory
    {
        public CopernicusAssetBundleDownloadEvent CreateEventForManifestDownloadStart(string assetBundleVersion, bool onWifi)
        {
            return new CopernicusAssetBundleDownloadEvent
            {
                EventType = "Manifest",
                AssetBundleVersion = assetBundleVersion,
                OnWifi = onWifi
            };
        }

        public CopernicusAssetBundleDownloadEvent CreateEventForAssetBundleDownloadStart(string assetBundleVersion, bool onWifi)
        {
            return new CopernicusAssetBundleDownloadEvent
            {
                EventType = "Bundles",
                AssetBundleVersion = assetBundleVersion,
                OnWifi = onWifi
            };
        }
        
        /// <summary>
        /// The duration is in milliseconds; the tracker multiplies the stopwatch's elapsed time by
        /// 1000 before passing it in.
        /// </summary>
        public CopernicusAssetBundleDownloadEvent CreateEventForAssetBundleDownloadComplete(string assetBundleVersion, bool onWifi,
            int downloadDurationMilliseconds, int downloadedBundleCount, long downloadSizeBytes)
        {
            return new CopernicusAssetBundleDownloadEvent
            {
                EventType = "Complete",
                AssetBundleVersion = assetBundleVersion,
                DownloadDurationMilliseconds = downloadDurationMilliseconds,
                DownloadCount = downloadedBundleCount,
                DownloadSizeBytes = downloadSizeBytes,
                OnWifi = onWifi
            };
        }

        /// <summary>
        /// Failure events carry no duration, count or size.
        /// </summary>
        public CopernicusAssetBundleDownloadEvent CreateEventForDownloadFailure(string assetBundleVersion, bool onWifi,
            string assetBundleUrl, string errorMessage, int errorCode)
        {
            return new CopernicusAssetBundleDownloadEvent
            {
                EventType = "Failure",
                AssetBundleVersion = assetBundleVersion,
                OnWifi = onWifi,
                AssetBundleUrlPath = assetBundleUrl,
                ErrorMessage = errorMessage,
                ErrorCode = errorCode
            };
        }
    }
}
