using System.IO;

namespace BravoNor.ContentDelivery
{
    /// <summary>
    /// The manifest version file, written once a manifest version is fully in place.
    /// </summary>
    public static class AssetBundleManifestVersionPathsProvider
    {
        public static string GetManifestVersionFolder()
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, "manifest");
        }

        public static string GetManifestVersionPath()
        {
            return Path.Combine(GetManifestVersionFolder(), "manifest_version");
        }
    }
}
