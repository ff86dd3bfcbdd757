using BravoNor.Utilities;

namespace BravoNor.Common
{
    /// <summary>
    /// Bundle URIs on a developer's own content server, whose base address is kept in PlayerPrefs
    /// under CUSTOM_SERVER_KEY; the bundle name is appended to it.
    /// </summary>
    public class CustomAssetBundleUriProvider : AssetBundleUriCreatorInterface
    {
        public const string CUSTOM_SERVER_KEY = "CustomAssetBundleDownloadServer";

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        public string CreateUriFromAssetBundleName(string assetBundleName)
        {
            string server = PlayerPrefsProvider.GetString(CUSTOM_SERVER_KEY, string.Empty).TrimEnd('/');
            return AssetBundleHelper.EscapeUrl(server + "/" + assetBundleName);
        }
    }
}
