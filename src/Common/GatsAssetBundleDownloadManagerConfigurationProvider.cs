using BravoNor.Game;

namespace BravoNor.Common
{
    /// <summary>
    /// Download settings from the remote configuration, with the defaults used before it arrives.
    /// The server address is an environment property, so each server environment names its own.
    /// </summary>
    public class GatsAssetBundleDownloadManagerConfigurationProvider : AssetBundleDownloadManagerConfigurationProviderInterface
    {
        public const string MAX_DOWNLOADS_KEY = "AssetBundleMaxSimultaneousDownloads";
        public const string TIMEOUT_KEY = "AssetBundleDownloadTimeout";
        public const string SERVER_URI_KEY = "AssetBundleServerUri";

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        public int GetMaximumSimultaneousDownloads()
        {
            return GatsClient.GetIntegerProperty(MAX_DOWNLOADS_KEY, 4);
        }

        public float GetDownloadTimeout()
        {
            return GatsClient.GetFloatProperty(TIMEOUT_KEY, 30.0f);
        }

        public string GetServerEndpointUri()
        {
            return GatsClient.GetEnvironmentStringProperty(SERVER_URI_KEY, string.Empty).TrimEnd('/');
        }

        public string GetAssetVersion()
        {
            return CurrentAssetVersion.Version;
        }
    }
}
