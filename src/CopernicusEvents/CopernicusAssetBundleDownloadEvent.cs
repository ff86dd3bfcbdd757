/*
 * Plain data record for one asset bundle download analytics event; the factory fills only the
 * fields that apply to its EventType and leaves the rest at their defaults.
 */
namespace BravoNor.CopernicusEvents
{
    public class CopernicusAssetBundleDownloadEvent
    {
        public string AssetBundleUrlPath;
        public int DownloadDurationMilliseconds;
        public int DownloadCount;
        public long DownloadSizeBytes;
        public bool OnWifi;
        public string ErrorMessage;
        public int ErrorCode;
        public string AssetBundleVersion;
        // Manifest, Bundles, Complete, Failure
        public string EventType;
    }
}
