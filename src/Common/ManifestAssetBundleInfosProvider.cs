/*
 * Lists every bundle in a Unity AssetBundleManifest, each paired with the Hash128 the same
 * manifest holds for it.
 */
using System.Collections.Generic;
using System.Linq;

namespace BravoNor.Common
{
    public class ManifestAssetBundleInfosProvider : AssetBundleInfosProviderInterface
    {
        private readonly UnityEngine.AssetBundleManifest Manifest;

        public ManifestAssetBundleInfosProvider(UnityEngine.AssetBundleManifest manifest)
        {
            Manifest = manifest;
        }

        public IEnumerable<AssetBundleInfo> GetAssetBundleInfos()
        {
            // The bundle list is read now, but Select is lazy, so each hash is looked up in the
            // manifest every time the sequence is enumerated.
            IEnumerable<AssetBundleInfo> assetBundleInfos = Manifest.GetAllAssetBundles().Select(
                                bundlePath => new AssetBundleInfo(bundlePath, GetAssetBundleHash(bundlePath)));

            return assetBundleInfos;
        }

        private UnityEngine.Hash128 GetAssetBundleHash(string assetBundlePath)
        {
            return Manifest.GetAssetBundleHash(assetBundlePath);
        }
    }
}
