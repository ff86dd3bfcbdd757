using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
    /// <summary>
    /// Loads assets out of the bundles the AssetBundleHeap holds. Each loaded asset keeps a reference
    /// on its bundle until UnloadAsset gives it back.
    /// </summary>
    public class AssetBundleManager
    {
        private readonly List<KeyValuePair<string, string>> BundlesOfLoadedAssets = new List<KeyValuePair<string, string>>();

        [Inject]
        public AssetBundleHeap AssetBundleHeap { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Null when the bundle or the asset in it is missing; simulated bundles hold no assets.
        /// </summary>
        public T LoadAsset<T>(string bundleName, string assetName) where T : Object
        {
            AssetBundle bundle = AssetBundleHeap.GetBundle(bundleName, AssetBundleHeap.LoadingPermission.Allowed);
            T asset = bundle == null ? null : bundle.LoadAsset<T>(assetName);
            if (asset == null)
            {
                Logger.LogWarning(LogChannels.RESOURCE_LOADING, string.Format("No {0} {1} in bundle {2}", typeof(T).Name, assetName, bundleName));
                if (AssetBundleHeap.IsBundleLoaded(bundleName))
                {
                    AssetBundleHeap.ReleaseBundle(bundleName);
                }
                return null;
            }
            BundlesOfLoadedAssets.Add(new KeyValuePair<string, string>(assetName, bundleName));
            return asset;
        }

        /// <summary>
        /// Loads on the next frame, unless the request is cancelled before.
        /// </summary>
        public ResourceLoadRequest LoadAssetAsync<T>(string bundleName, string assetName, Action<T> onLoaded) where T : Object
        {
            var request = new CancelableResourceLoadRequest();
            RoutineRunner.StartCoroutine(LoadAfterAFrame(bundleName, assetName, onLoaded, request));
            return request;
        }

        private IEnumerator LoadAfterAFrame<T>(string bundleName, string assetName, Action<T> onLoaded, CancelableResourceLoadRequest request) where T : Object
        {
            yield return null;
            if (!request.IsCanceled())
            {
                onLoaded(LoadAsset<T>(bundleName, assetName));
            }
        }

        public void UnloadAsset(string assetName)
        {
            int index = BundlesOfLoadedAssets.FindIndex(loaded => loaded.Key == assetName);
            if (index >= 0)
            {
                AssetBundleHeap.ReleaseBundle(BundlesOfLoadedAssets[index].Value);
                BundlesOfLoadedAssets.RemoveAt(index);
            }
        }
    }
}
