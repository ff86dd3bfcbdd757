using BravoNor.Common;

namespace BravoNor.Utilities
{
    /// <summary>
    /// What the cheats can rely on at the moment.
    /// </summary>
    public class CheatsModel
    {
        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        /// <summary>
        /// Assets can be loaded from bundles once the bundle manifest has been loaded.
        /// </summary>
        public bool IsAssetLoadingAvailable()
        {
            return AssetBundleHeap.Manifest != null;
        }
    }
}
