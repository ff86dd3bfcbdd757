// Stand-in for AntFarm.IScreenLoader: the social module's own screens, opened under the module's object and tracked until closed.
using System.Collections.Generic;
using strange.extensions.context.api;
using UnityEngine;

namespace AntFarm
{
    public interface IScreenLoader
    {
        T LoadView<T>(string path, GameObject parent) where T : Component;

        List<GameObject> GetScreenGameObjects();

        void CloseAllScreenViews();

        bool AreScreenViewsOpen();
    }

    public class AntFarmScreenLoader : IScreenLoader
    {
        private readonly List<GameObject> Screens = new List<GameObject>();

        [Inject] public IResourceLoader ResourceLoader { get; set; }

        [Inject] public ScreenViewLoadedSignal ScreenViewLoadedSignal { get; set; }

        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject ContextView { get; set; }

        /// <summary>
        /// The clone wakes only once it is under the module's object, so its views join the module's
        /// context. Returns null when the prefab is missing or has no T.
        /// </summary>
        public T LoadView<T>(string path, GameObject parent) where T : Component
        {
            GameObject prefab = ResourceLoader.LoadResource(path) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("AntFarm: no screen prefab at " + path);
                return null;
            }
            bool wasActive = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject screen = ResourceLoader.InstantiatePrefab(prefab);
            prefab.SetActive(wasActive);
            screen.transform.SetParent((parent != null ? parent : ContextView).transform, false);
            screen.SetActive(true);
            if (parent == null)
            {
                Screens.Add(screen);
            }
            T view = screen.GetComponentInChildren<T>(true);
            ScreenView screenView = screen.GetComponentInChildren<ScreenView>(true);
            if (screenView != null)
            {
                ScreenViewLoadedSignal.Dispatch(screenView);
            }
            return view;
        }

        public List<GameObject> GetScreenGameObjects()
        {
            Screens.RemoveAll(screen => screen == null);
            return new List<GameObject>(Screens);
        }

        public void CloseAllScreenViews()
        {
            foreach (GameObject screen in GetScreenGameObjects())
            {
                Object.Destroy(screen);
            }
            Screens.Clear();
        }

        public bool AreScreenViewsOpen()
        {
            return GetScreenGameObjects().Count > 0;
        }

        public void Close(GameObject screen)
        {
            Screens.Remove(screen);
            Object.Destroy(screen);
        }
    }
}
