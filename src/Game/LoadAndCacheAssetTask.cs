using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Puts an asset into the resource cache (the backup path's when the main path has none) and
    /// lets the subclass take what it needs from it.
    /// </summary>
    public abstract class LoadAndCacheAssetTask<T> : LoadAssetTask where T : Object
    {
        protected LoadAndCacheAssetTask(string path, string backupPath) : base(path, backupPath)
        {
        }

        public override void Start()
        {
            Cache(Path);
        }

        private void Cache(string path)
        {
            Request = ResourceCache.CacheResource<T>(path, (cachedPath, cached) => HandleCached(cachedPath, cached));
        }

        private void HandleCached(string path, bool cached)
        {
            if (!cached && path != BackupPath && !string.IsNullOrEmpty(BackupPath))
            {
                Cache(BackupPath);
                return;
            }
            LoadedPath = path;
            if (cached)
            {
                HandleAssetCached(path);
            }
            MarkComplete();
        }

        protected abstract void HandleAssetCached(string path);
    }
}
