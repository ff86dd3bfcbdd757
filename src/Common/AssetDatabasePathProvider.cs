namespace BravoNor.Common
{
    /// <summary>
    /// For simulated bundles: the same lookups, with assets named by their project path as the
    /// editor's asset database names them, and ready without a manifest.
    /// </summary>
    public class AssetDatabasePathProvider : AssetBundlePathProvider
    {
        public override bool Ready
        {
            get { return true; }
        }

        public override string AssetPathToUsableAssetName(string assetPath)
        {
            AssetPathsManifest.Entry entry = Find(assetPath);
            return entry == null ? null : entry.AssetPath;
        }
    }
}
