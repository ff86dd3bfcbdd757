/*
 * Instantiates quest panels from a prefab and gives each one the shared QuestPanelConfig, loading
 * both resources lazily on first use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelFactory
    {
        [Inject]
        public ResourceLoader Loader { private get; set; }

        public const string PREFAB_PATH = "Prefabs/UI/QuestPanel";
        
        private bool HasLoadedResources;
        private QuestPanelConfig PanelConfig;
        private Object PanelPrefab;

        /// <summary>
        /// Loads the resources once per factory instance; the flag is set after both loads whatever
        /// they return, so later calls reuse the cached references.
        /// </summary>
        private void EnsureResourcesLoaded()
        {
            if (!HasLoadedResources)
            {
                PanelConfig = 
                    Loader.LoadResource<QuestPanelConfig>(QuestPanelConfig.CONFIG_FILE_PATH);
                PanelPrefab = 
                    Loader.LoadResource<Object>(PREFAB_PATH);
                HasLoadedResources = true;
            }
        }

        public QuestPanelView Create([JetBrains.Annotations.NotNull]Transform parent)
        {
            EnsureResourcesLoaded();
            
            // The prefab is held as a plain Object, so the result is cast; if the prefab is not a
            // GameObject, this yields null and Create returns null.
            GameObject panelInstance =
                Object.Instantiate(PanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            if (panelInstance == null)
            {
                return null;
            }
            
            panelInstance.transform.SetParent(parent, false);
            panelInstance.name = "QuestPanel";

            QuestPanelView view = panelInstance.GetComponent<QuestPanelView>();
            if (view == null)
            {
                return null;
            }

            SetConfig(view);

            return view;
        }

        /// <summary>
        /// Relies on PanelConfig, which only EnsureResourcesLoaded sets, so a call made before any
        /// Create passes null.
        /// </summary>
        public void SetConfig([JetBrains.Annotations.NotNull] QuestPanelView panelView)
        {
            panelView.SetConfig(PanelConfig);
        }
    }
}
