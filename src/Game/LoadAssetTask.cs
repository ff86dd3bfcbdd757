using BravoNor.Common;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Loads one asset of a card view. CompleteSignal fires once it is loaded, unless the task was
    /// cancelled first. A task falls back to its backup path when the main path has no asset.
    /// </summary>
    public abstract class LoadAssetTask
    {
        public readonly Signal<LoadAssetTask> CompleteSignal = new Signal<LoadAssetTask>();

        public GameObject ParentGameObject;
        public GameObjectInstantiator GameObjectInstantiator;
        public ResourceCache ResourceCache;
        public ResourceLoader ResourceLoader;

        protected readonly string Path;
        protected readonly string BackupPath;
        protected string LoadedPath;
        protected ResourceLoadRequest Request;

        private bool LoadComplete;
        private bool Canceled;

        protected LoadAssetTask(string path, string backupPath)
        {
            Path = path;
            BackupPath = backupPath;
        }

        public abstract void Start();

        public bool IsLoadComplete()
        {
            return LoadComplete;
        }

        public void Cancel()
        {
            Canceled = true;
            if (Request != null)
            {
                Request.Cancel();
            }
        }

        public string GetLoadedPrefabPath()
        {
            return LoadedPath;
        }

        protected void MarkComplete()
        {
            if (Canceled)
            {
                return;
            }
            LoadComplete = true;
            CompleteSignal.Dispatch(this);
        }
    }
}
