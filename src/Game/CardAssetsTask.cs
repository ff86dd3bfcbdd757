/*
 * Builds one card's view by loading its pieces as separate asset tasks and joining them onto a
 * shell. Configure must run first: it looks up the card data by guid and stores the configuration
 * and parent. Start creates a tracking request, adds the shell task and one task for each enabled
 * configuration flag, starts them all, and returns the request so the caller can cancel. Every
 * task completion checks whether all tasks are done. When they are, each piece is attached to the
 * shell, optional precaching runs, and the finished view is activated and dispatched on
 * CompleteSignal.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    public class CardAssetsTask
    {
        /// <summary>
        /// Injected services are copied into every task by AddTask, so they must be set before
        /// Start. CardDataProvider must also be set before Configure, which queries it.
        /// </summary>
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }
        [Inject] public GameObjectInstantiator GameObjectInstantiator { private get; set; }
        [Inject] public ResourceCache ResourceCache { private get; set; }

        /// <summary>
        /// Dispatched once with the shell view, after all tasks have loaded and any precache has
        /// finished.
        /// </summary>
        public readonly Signal<CardView> CompleteSignal = new Signal<CardView>();
        /// <summary>
        /// Tasks are kept in the order they were added, with the shell task always first.
        /// </summary>
        private readonly List<LoadAssetTask> Tasks = new List<LoadAssetTask>();

        /// <summary>
        /// Kept apart from the list because its view is the target that the other pieces attach to.
        /// </summary>
        private CardShellAssetTask CardShellAssetTask;
        private int CardGuid;
        private CardViewConfiguration CardViewConfiguration;
        /// <summary>
        /// Set only from Start until completion. It is null before Start and after assembly, which
        /// makes Cancel a no-op at those times.
        /// </summary>
        private LoadAssetTaskTrackingResourceLoadRequest ResourceLoadRequest;
        private CardData CardData;
        private GameObject ParentGameObject;
        
        public void Configure(CardViewConfiguration config, int cardGuid, GameObject parentGameObjectDuringCreation)
        {
	        SetCardGuid(cardGuid);
	        SetConfiguration(config);
	        ParentGameObject = parentGameObjectDuringCreation;
        }

        private void SetCardGuid(int cardGuid)
        {
	        CardGuid = cardGuid;
	        CardData = CardDataProvider.GetCardData(CardGuid);
        }

        private void SetConfiguration(CardViewConfiguration config)
        {
            CardViewConfiguration = config;
        }

        public ResourceLoadRequest Start()
        {
            ResourceLoadRequest = new LoadAssetTaskTrackingResourceLoadRequest();
            
            // The shell task is added whatever the configuration says, so completion always waits
            // for it.
            CardShellAssetTask = AddNewCardShellAssetTask();

            if (CardViewConfiguration.CardBack)
            {
                AddNewCardBackAssetTask();
            }

            if (CardViewConfiguration.Avatar)
            {
                AddNewCardAvatarAssetTask();
            }

            if (CardViewConfiguration.Frame)
            {
                AddNewCardFrameAssetTask();
            }

            if (CardViewConfiguration.TargetIcon)
            {
	            AddNewTargetIconAssetTask();
            }

            // A gravestone needs both the configuration flag and a Zombies-faction card.
            if (CardViewConfiguration.Gravestone && ShouldAddGravestone())
            {
	            AddNewGravestoneAssetTask();
            }

            if (CardViewConfiguration.InHandSprite)
            {
	            AddNewInHandSpriteAssetTask();
            }

            StartAllTasks();

            return ResourceLoadRequest;
        }

        private bool ShouldAddGravestone()
        {
	        return CardData.Faction == FactionType.Zombies;
        }

        private CardShellAssetTask AddNewCardShellAssetTask()
        {
	        var task = new CardShellAssetTask();
            AddTask(task);
            return task;
        }

        private void AddNewCardAvatarAssetTask()
        {
	        var path = $"Prefabs/Cards/{CardData.PrefabName}";
			// For example, a card whose PrefabName is missing or fails to load can fall back to
			// the fighter or one-time-effect template, passed as the backup path.
			var fallbackPath = CardData.IsFighter ? "Prefabs/Cards/Template_Fighter" : "Prefabs/Cards/Template_OneTimeEffect";
			AddTask(new CardAvatarAssetTask(path, fallbackPath));
        }

        private void AddNewCardBackAssetTask()
        {
	        AddTask(new CardBackAssetTask(CardData));
        }

        private void AddNewCardFrameAssetTask()
        {
	        // The frame prefab is chosen by the card's BaseId.
	        var framePath = $"Prefabs/CardFrames/{CardData.BaseId}";
            AddTask(new CardFrameAssetTask(framePath));
        }

        private void AddNewTargetIconAssetTask()
        {
	        AddTask(new TargetIconAssetTask());
        }

        private void AddNewGravestoneAssetTask()
        {
	        AddTask(new GravestoneAssetTask());
        }

        private void AddNewInHandSpriteAssetTask()
        {
	        var cardData = CardDataProvider.GetCardData(CardGuid);
	        // The sprite holder asset is chosen by the card's color.
	        var path = CardViewConstants.GetCardSpriteHolderAssetPathForColor(cardData.Color);
            AddTask(new CardInHandFromHolderAssetTask(CardGuid, path, null));
        }

        public void Cancel()
        {
            // Only cancels while a load is in flight. See ResourceLoadRequest for when the field
            // is null.
            if (ResourceLoadRequest != null)
            {
                ResourceLoadRequest.Cancel();
            }
        }

        private void AddTask(LoadAssetTask task)
        {
	        // Every task shares the same parent and services, and is tracked by the request so
	        // Cancel reaches it.
	        task.ParentGameObject = ParentGameObject;
            task.GameObjectInstantiator = GameObjectInstantiator;
            task.ResourceCache = ResourceCache;
            task.ResourceLoader = ResourceLoader;
            Tasks.Add(task);
            ResourceLoadRequest.AddLoadAssetTask(task);
        }

        private void StartAllTasks()
        {
            foreach (LoadAssetTask task in Tasks)
            {
                // The listener is attached before Start, so a completion raised during Start is
                // still counted.
                task.CompleteSignal.AddListener(HandleTaskComplete);
                task.Start();
            }
        }

        private void HandleTaskComplete(LoadAssetTask task)
        {
            // Removing the listener makes each task report at most once.
            task.CompleteSignal.RemoveListener(HandleTaskComplete);

            // Every completion rescans all tasks. Only the completion that finishes the last
            // outstanding task goes on to assembly.
            if (AllTasksAreComplete())
            {
                // Cleared before assembly so a later Cancel does not touch tasks that have already
                // finished.
                ResourceLoadRequest = null;
                AssembleView();
	            // With in-game effects enabled, the completion notice waits for the shell view's
	            // Precache callback. Otherwise it runs immediately.
	            if (CardViewConfiguration.InGameEffects)
	            {
		            CardShellAssetTask.GetView().Precache(ResourceCache, NotifyCardAndCallerOfCompletion);
	            }
	            else
	            {
		            NotifyCardAndCallerOfCompletion();
	            }
            }
        }

        private bool AllTasksAreComplete()
        {
            foreach (LoadAssetTask task in Tasks)
            {
                if (!task.IsLoadComplete())
                {
                    return false;
                }
            }
            return true;
        }

        private void AssembleView()
        {
            CardView cardShell = CardShellAssetTask.GetView();

            foreach (var task in Tasks)
            {
                // Tasks that do not provide a shell piece are skipped.
                var cardShellPieceProvider = task as CardShellPieceProvider;
                if (cardShellPieceProvider != null)
                {
                    cardShellPieceProvider.AddAssetToCardShell(cardShell);
                }
            }
        }

        private void NotifyCardAndCallerOfCompletion()
        {
            CardView cardView = CardShellAssetTask.GetView();
            // The view becomes active only after every piece is attached.
            cardView.GetGameObject().SetActive(true);
            cardView.OnCardLoaded(CardData);
            CompleteSignal.Dispatch(cardView);
        }

        /// <summary>
        /// Records each task it is given so Cancel can forward to all of them, then marks itself
        /// canceled for IsCanceled.
        /// </summary>
        private class LoadAssetTaskTrackingResourceLoadRequest : ResourceLoadRequest
        {
            private bool Canceled;
            private readonly List<LoadAssetTask> TrackedTasks = new List<LoadAssetTask>();

            public void AddLoadAssetTask(LoadAssetTask task)
            {
                TrackedTasks.Add(task);
            }

            public void Cancel()
            {
                foreach (LoadAssetTask task in TrackedTasks)
                {
                    task.Cancel();
                }
                Canceled = true;
            }

            public bool IsCanceled()
            {
                return Canceled;
            }
        }
    }
}
