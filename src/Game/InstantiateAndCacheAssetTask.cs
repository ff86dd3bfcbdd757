using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Caches a prefab, so later cards of the same kind reuse it, and instantiates it under the
    /// parent; Asset is its T component.
    /// </summary>
    public abstract class InstantiateAndCacheAssetTask<T> : LoadAndCacheAssetTask<GameObject> where T : UnityEngine.Component
    {
        public T Asset;

        protected InstantiateAndCacheAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        protected override void HandleAssetCached(string path)
        {
            var prefab = (GameObject)ResourceCache.GetCachedResource(path);
            Asset = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(prefab, ParentGameObject).GetComponent<T>();
        }
    }
}
