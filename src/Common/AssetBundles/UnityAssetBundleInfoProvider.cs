/*
 * Reports the asset version in use by reading the static CurrentAssetVersion.Version, which
 * LoadAssetBundleVersionMapCommand assigns once it has chosen a version.
 */
using BravoNor.Multiplayer.Config;
using BravoNor.Game;

namespace BravoNor.Common.AssetBundles
{
    public class UnityAssetBundleInfoProvider : AssetBundleInfoProvider
    {
        public string GetLoadedVersion()
        {          
            return CurrentAssetVersion.Version;
        }
    }
}
