/*
 * Builds an escaped bundle URL from the configured server, the platform's bundle folder in lower
 * case and the asset version.
 */
namespace BravoNor.Common
{
    /// <summary>
    /// Bundle URIs on the content server the remote configuration names:
    /// {server}/{platform folder}/{asset version}/{bundle}.
    /// </summary>
    public class GatsHttpAssetBundleUriCreator : AssetBundleUriCreatorInterface
    {
        [Inject]
        public AssetBundleDownloadManagerConfigurationProviderInterface DownloadConfiguration { private get; set; }

        public string CreateUriFromAssetBundleName(string assetBundleName)
        {
            // A new platform provider is created on each call. Lower-casing turns a folder such as
            // "Android" into "android" in the URL.
            string platformFolder = PlatformProviderFactory.CreatePlatformProvider().GetPlatformAssetBundleFolder().ToLowerInvariant();
            return AssetBundleHelper.EscapeUrl(string.Format("{0}/{1}/{2}/{3}", DownloadConfiguration.GetServerEndpointUri(), platformFolder, DownloadConfiguration.GetAssetVersion(), assetBundleName));
        }
    }
}
