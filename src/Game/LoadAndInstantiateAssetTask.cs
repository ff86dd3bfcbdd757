/*
 * Starts an async prefab load from the main path. If the result is null, it tries the backup path
 * once. It then records the path it ended on, instantiates the prefab under the parent and marks
 * the task complete.
 */
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads a prefab and instantiates it under the parent; Asset is its T component.
    /// </summary>
    public abstract class LoadAndInstantiateAssetTask<T> : LoadAssetTask where T : UnityEngine.Component
    {
        public T Asset;

        protected LoadAndInstantiateAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        public override void Start()
        {
            Load(Path);
        }

        private void Load(string path)
        {
            Request = ResourceLoader.LoadResourceAsync<GameObject>(path, prefab => HandleLoaded(path, prefab));
        }

        private void HandleLoaded(string path, GameObject prefab)
        {
            // The path != BackupPath test stops a second retry, and an empty backup turns the
            // fallback off.
            if (prefab == null && path != BackupPath && !string.IsNullOrEmpty(BackupPath))
            {
                Load(BackupPath);
                return;
            }
            // Set even when no prefab was found, so it holds the last path tried.
            LoadedPath = path;
            if (prefab != null)
            {
                // Asset stays null when no prefab loaded or the instance has no T component.
                Asset = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(prefab, ParentGameObject).GetComponent<T>();
            }
            MarkComplete();
        }
    }
}
