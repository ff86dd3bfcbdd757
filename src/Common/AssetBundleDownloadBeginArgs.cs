using System;

namespace BravoNor.Common
{
    public class AssetBundleDownloadBeginArgs : EventArgs
    {
        public AssetBundleDownloadBeginArgs(bool loadingFromStreamingAssets)
        {
            LoadingFromStreamingAssets = loadingFromStreamingAssets;
        }

        /// <summary>
        /// True when the bundles come from the app package rather than the content server.
        /// </summary>
        public bool LoadingFromStreamingAssets { get; private set; }
    }
}
