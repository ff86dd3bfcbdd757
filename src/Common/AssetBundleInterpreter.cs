/*
 * Resolves asset identifiers through the bundle path provider and loads them with the bundle
 * manager. Every method first checks that the provider is ready and lists the identifier; if not,
 * it returns false or does nothing. Sync, async and prefab loads share that check. UnloadAsset
 * passes the usable asset name back so the manager can release the bundle reference.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Common
{
    /// <summary>
    /// Loads the assets the asset paths manifest puts in a bundle; any other identifier is left to
    /// the next interpreter.
    /// </summary>
    public class AssetBundleInterpreter : IdInterpreter
    {
        private readonly AssetBundleManager AssetBundleManager;
        private readonly AssetPathProviderInterface PathProvider;

        public AssetBundleInterpreter(AssetBundleManager assetBundleManager, AssetPathProviderInterface pathProvider)
        {
            AssetBundleManager = assetBundleManager;
            PathProvider = pathProvider;
        }

        public bool LoadResource<T>(string identifier, out T loadedResource) where T : Object
        {
            // Both names derive from one identifier: the bundle it ships in and the name that
            // bundle uses for it.
            loadedResource = IsBundled(identifier)
                ? AssetBundleManager.LoadAsset<T>(PathProvider.AssetPathToBundleName(identifier), PathProvider.AssetPathToUsableAssetName(identifier))
                : null;
            return loadedResource != null;
        }

        public bool LoadResourceAsync<T>(string identifier, Action<T> onResourceLoaded, out ResourceLoadRequest pendingRequest) where T : Object
        {
            pendingRequest = IsBundled(identifier)
                ? AssetBundleManager.LoadAssetAsync(PathProvider.AssetPathToBundleName(identifier), PathProvider.AssetPathToUsableAssetName(identifier), onResourceLoaded)
                : null;
            // A null request means not bundled. A returned request may still call back with null
            // if the load fails.
            return pendingRequest != null;
        }

        public bool LoadPrefab<T>(string identifier, out T loadedResource) where T : class
        {
            GameObject prefab;
            LoadResource(identifier, out prefab);
            // Tries the prefab itself as T first, for T of GameObject, and otherwise a component
            // of type T on it.
            loadedResource = prefab == null ? null : prefab as T ?? prefab.GetComponent<T>();
            return loadedResource != null;
        }

        public void UnloadAsset(string identifier)
        {
            if (IsBundled(identifier))
            {
                AssetBundleManager.UnloadAsset(PathProvider.AssetPathToUsableAssetName(identifier));
            }
        }

        private bool IsBundled(string identifier)
        {
            return PathProvider.Ready && PathProvider.IsAssetBundled(identifier);
        }
    }
}
