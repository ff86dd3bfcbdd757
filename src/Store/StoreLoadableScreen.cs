/*
 * A loadable store screen. It passes its configured default tab to any instantiated
 * PersistentStoreView. Once loaded, it requests store content, reports that it is ready and starts
 * UI behavior tracking.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Purchasing;
using UnityEngine;

namespace BravoNor.Store
{
    public class StoreLoadableScreen : PrefabListLoadableScreen
    {
        public StoreTab DefaultStoreTab;

        public UIBehaviorEntrySource ScreenEntrySource;

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            var storeView = instantiatedObject.GetComponent<PersistentStoreView>();
            if (null != storeView)
            {
                storeView.DefaultStoreTab = DefaultStoreTab;
            }
        }

        public override void OnScreenLoaded()
        {
            RequestStoreContentSignal.Dispatch();
            SendScreenReadyNotification();

            StartTrackingUIBehavior();

            // The two tutorial prefab paths are removed from PrefabPaths after this load, so they
            // are no longer in the list on any later use of it.
            RemoveTutorialPrefabs();
        }

        private void RemoveTutorialPrefabs()
        {
            PrefabPaths.Remove("Prefabs/FTUE/CrazyDave");
            PrefabPaths.Remove("Prefabs/FTUE/StoreTutorial");
        }

        private void StartTrackingUIBehavior()
        {
            // A Gems default tab is tracked as GemStore; every other tab is tracked as CardStore.
            UIBehaviorProgressTracker.StartTracking(ScreenEntrySource, DefaultStoreTab == StoreTab.Gems ? UIBehaviorType.GemStore :
                UIBehaviorType.CardStore);
        }
    }
}
