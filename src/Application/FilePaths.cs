using System.IO;

namespace BravoNor.Application
{
    /// <summary>
    /// Where the app's files are. Shipped data is read from StreamingAssets (pack data through
    /// Resources) and copied under the persistent data path, which here is internal and external
    /// storage alike.
    /// </summary>
    public class FilePaths
    {
        private const string LOCALIZATION_FOLDER = "Localization";
        private const string LOCALIZED_STRINGS_FILE = "LocalizedStrings.json";
        private const string DATA_ASSETS_FOLDER = "DataAssets";
        private const string DATA_ASSET_MANIFEST_FILE = "DataAssetManifest.json";
        private const string ASSET_PATHS_MANIFEST_FOLDER = "AssetPathsManifest";
        private const string ASSET_PATHS_MANIFEST_FILE = "AssetPathsManifest";

        public virtual string PersistentDataPath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }

        public virtual string InternalDataPath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }

        public virtual string ExternalDataPath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }

        public virtual string GetLocalizedStringDataPath()
        {
            return Path.Combine(UnityEngine.Application.streamingAssetsPath, LOCALIZATION_FOLDER, LOCALIZED_STRINGS_FILE);
        }

        public virtual string GetLocalizedStringFolderCachePath()
        {
            return Path.Combine(PersistentDataPath, LOCALIZATION_FOLDER);
        }

        public virtual string GetLocalizedStringDataCachePath()
        {
            return Path.Combine(GetLocalizedStringFolderCachePath(), LOCALIZED_STRINGS_FILE);
        }

        public virtual string GetDataAssetManifestPath()
        {
            return Path.Combine(UnityEngine.Application.streamingAssetsPath, DATA_ASSETS_FOLDER, DATA_ASSET_MANIFEST_FILE);
        }

        /// <summary>
        /// The shipped file of a data asset named by its path in the manifest.
        /// </summary>
        public virtual string GetDataAssetOriginPath(string assetPath)
        {
            return Path.Combine(UnityEngine.Application.streamingAssetsPath, DATA_ASSETS_FOLDER, assetPath);
        }

        public virtual string GetDataAssetCachePath(string assetPath)
        {
            return Path.Combine(PersistentDataPath, DATA_ASSETS_FOLDER, assetPath);
        }

        /// <summary>
        /// A Resources path, as the pack data is loaded through the StringLoader.
        /// </summary>
        public virtual string GetPackDataPath()
        {
            return "Data/PackData";
        }

        public virtual string GetPackArtMapPath()
        {
            return "Data/PackArtMap";
        }

        public virtual string GetAssetBundlePathsManifestLocalCacheFolder(int version)
        {
            return Path.Combine(PersistentDataPath, ASSET_PATHS_MANIFEST_FOLDER, version.ToString());
        }

        public virtual string GetAssetBundlePathsManifestLocalCachePath(int version)
        {
            return Path.Combine(GetAssetBundlePathsManifestLocalCacheFolder(version), ASSET_PATHS_MANIFEST_FILE);
        }

        public virtual string GetRootAssetBundlesPath()
        {
            return Path.Combine(UnityEngine.Application.streamingAssetsPath, "AssetBundles");
        }
    }
}
