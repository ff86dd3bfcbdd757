/*
 * Indexes the manifest's entries by a normalised key, so loose asset paths find them.
 * SetAssetPathsManifest must run before lookups give results, and it sets the Ready flag that
 * callers check. All three public lookups go through Find and return null or false for unknown
 * paths.
 */
using System.Collections.Generic;
using System.IO;

namespace BravoNor.Common
{
    /// <summary>
    /// Finds an asset's bundle in the asset paths manifest. Paths match without case, extension and
    /// the leading "Assets/" and "Resources/" folders, so "Prefabs/UI/Store" finds
    /// "Assets/Resources/Prefabs/UI/Store.prefab".
    /// </summary>
    public class AssetBundlePathProvider : AssetPathProviderInterface
    {
        private readonly Dictionary<string, AssetPathsManifest.Entry> Entries = new Dictionary<string, AssetPathsManifest.Entry>();

        public virtual bool Ready { get; private set; }

        public void SetAssetPathsManifest(AssetPathsManifest manifest)
        {
            Entries.Clear();
            foreach (AssetPathsManifest.Entry entry in manifest.Assets)
            {
                // Entries that normalise to the same key overwrite earlier ones, so the last one
                // wins.
                Entries[Key(entry.AssetPath)] = entry;
            }
            Ready = true;
        }

        public string AssetPathToBundleName(string assetPath)
        {
            AssetPathsManifest.Entry entry = Find(assetPath);
            return entry == null ? null : entry.BundleName;
        }

        /// <summary>
        /// Bundles name their assets by the lower-case project path.
        /// </summary>
        public virtual string AssetPathToUsableAssetName(string assetPath)
        {
            AssetPathsManifest.Entry entry = Find(assetPath);
            return entry == null ? null : entry.AssetPath.ToLowerInvariant();
        }

        public bool IsAssetBundled(string assetPathNoExtension)
        {
            return Find(assetPathNoExtension) != null;
        }

        protected AssetPathsManifest.Entry Find(string assetPath)
        {
            AssetPathsManifest.Entry entry;
            Entries.TryGetValue(Key(assetPath), out entry);
            return entry;
        }

        private static string Key(string assetPath)
        {
            // "\Assets\Resources\Prefabs\UI\Store.prefab" becomes
            // "/assets/resources/prefabs/ui/store.prefab". It then loses its extension and leading
            // slash, then both folder prefixes, leaving "prefabs/ui/store".
            string key = Path.ChangeExtension(assetPath.Replace('\\', '/').ToLowerInvariant(), null).TrimStart('/');
            // Order matters. "resources/" is checked only after "assets/", so "resources/assets/x"
            // ends as "assets/x".
            foreach (string folder in new[] { "assets/", "resources/" })
            {
                if (key.StartsWith(folder))
                {
                    key = key.Substring(folder.Length);
                }
            }
            return key;
        }
    }
}
