/*
 * Shows each queued quest popup in turn on a blocking overlay screen, then closes that screen and
 * notifies callers. DisplayAllQueuedPopups opens the screen. The screen's instantiation callback
 * stores the overlay object, and its visibility callback starts AdvanceQueueOrComplete. Each popup
 * is created by the factory and played. When its CompleteSignal fires, the view is destroyed and
 * the queue advances again, so popups appear one after another. The Active flag and the completion
 * signal persist across calls, so a caller that arrives mid-cycle waits for the running cycle
 * instead of opening a second screen.
 */
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.injector.api;

using strange.extensions.signal.impl;
using System;
using BravoNor.Engine.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BravoNor.Quests
{
    public class HeroesQuestPopupDisplayer : QuestPopupDisplayer
    {
        [Inject] public ScreenLoader ScreenLoader { private get; set; }
        [Inject] public IInjectionBinder InjectionBinder { private get; set; }
        [Inject] public QuestPopupQueue QuestPopupQueue { private get; set; }
        [Inject] public QuestPopupFactory QuestPopupFactory { private get; set; }
        [Inject] public QuestProgressProvider QuestProgressProvider { private get; set; }


        private bool Active;
        private GameObject InstantiatedScreen;
        /// <summary>
        /// Collects every onComplete passed in during one cycle. Each is registered for a single
        /// dispatch, so all of them fire together when the queue empties.
        /// </summary>
        private readonly Signal OnCompleteSignal = new Signal();
        
        public void DisplayAllQueuedPopups(Action onComplete)
        {
            // Only allow once, no overlapping display cycles
            OnCompleteSignal.AddOnce(onComplete);
            // A caller arriving while a cycle is running only adds its callback above and returns
            // without opening another screen.
            if (Active) return;
            Active = true;

            // Launch screen
            var screen = InjectionBinder.GetInstance<PrefabListLoadableScreen>();
            // CompleteAndRelease passes this same name to PopScreenByName, so the two strings must
            // stay equal.
            screen.Name = "QuestPopupsScreen";
            screen.ScreenConfig.UseFade = true;
            screen.ScreenConfig.HudConfig = TopHudConfig.CloneHudConfig(TopHudConfig.VisibleConfig);
            screen.ScreenConfig.HudConfig.DisallowInteraction = true;
            screen.PrefabPaths.Add("Prefabs/UI/EmptyOverlay");
            screen.OnVisibleSignal = new Signal();
            screen.OnVisibleSignal.AddOnce(HandleScreenShown);
            screen.PrefabInstantiatedSignal = new Signal<string, GameObject>();
            screen.PrefabInstantiatedSignal.AddListener(HandleScreenInstantiated);
            ScreenLoader.OverlayScreenBlocking(screen);
        }

        private void HandleScreenInstantiated(string path, GameObject obj)
        {
            // The stored overlay instance is later handed to the factory with every popup.
            InstantiatedScreen = obj;
        }
        
        private void HandleScreenShown()
        {
            AdvanceQueueOrComplete();
        }
        
        private void AdvanceQueueOrComplete()
        {
            if (QuestPopupQueue.IsEmpty())
            {
                // Done! Close and complete
                CompleteAndRelease();
                return;
            }
            
            var nextConfig = QuestPopupQueue.Pop();
            ShowPopup(nextConfig);
        }
        
        private void ShowPopup(QuestPopupConfig questPopup)
        {
            QuestPopupFactory.CreatePopup(questPopup, InstantiatedScreen, OnPopupCreated);

            // Completion popups mark the quest's rewards as displayed, and every other popup type
            // only moves the quest to Viewed. In both cases progress is persisted right after the
            // popup is requested, before it finishes playing.
            if (questPopup.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.Completed || questPopup.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroCompleted)
            {
                // Mark as final display if it displayed the completion
                QuestProgressProvider.MarkRewardsDisplayed(questPopup.QuestId);
            }
            else
            {
                QuestProgressProvider.SetQuestProgressionState(questPopup.QuestId, QuestProgression.ProgressionState.Viewed);
            }
            QuestProgressProvider.PersistPlayerProgress();
        }
        
        private void OnPopupCreated(QuestPopupView view)
        {
            view.CompleteSignal.AddListener(() => OnPopupComplete(view));
            view.Play();
        }
        
        private void OnPopupComplete(QuestPopupView view)
        {
            Object.Destroy(view.gameObject);
            AdvanceQueueOrComplete();
        }

        private void CompleteAndRelease()
        {
            // Active is cleared before the dispatch, so a callback that calls
            // DisplayAllQueuedPopups again starts a fresh cycle.
            Active = false;
            ScreenLoader.PopScreenByName("QuestPopupsScreen");
            
            // We need to pop the screen before dispatching these, otherwise quest popups will appear over heroes screens 
            OnCompleteSignal.Dispatch();
        }
    }
}
