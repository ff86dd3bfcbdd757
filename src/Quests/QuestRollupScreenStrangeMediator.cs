/*
 * Drives the post-game quest rollup. On registration it builds a presentation controller from the
 * view's prefab, panel config and tween utility, feeds it every presentation in the view's
 * context, and starts it. Quests that become available while the screen is up are appended as
 * NewQuest presentations, except hero quests. As each quest is shown its progress state is written
 * and persisted. When all rewards are collected, a completed feature-unlock quest gets a pushed
 * toast before the new-quest roll-ins start. Continue queues popups from the record history,
 * displays them with a callback that returns control to the game-over flow, then clears that
 * history.
 */
using System;
using strange.extensions.mediation.impl;
using BravoNor.Core.Services;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.GameOver;

namespace BravoNor.Quests
{
    public class QuestRollupScreenStrangeMediator : Mediator
    {
        /// <summary>
        /// Created in OnRegister, so it is null until registration and is cleaned up in OnRemove.
        /// </summary>
        private QuestRollupPresentationController QuestRollupPresentationController;

        public QuestRollupScreenStrangeMediator()
        {

        }

        [Inject]
        public QuestRollupScreenStrangeView StrangeView { private get; set; }
        [Inject]
        public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }
        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal { private get; set; }
        [Inject]
        public GameOverQuestRollupPresentationGenerator GameOverQuestRollupPresentationGenerator { private get; set; }
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }
        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject]
        public ShowFeatureUnlockToastScreenSignal ShowFeatureUnlockToastScreenSignal { private get; set; }
        [Inject]
        public FeatureUnlockToastScreenDismissedSignal FeatureUnlockToastScreenDismissedSignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }
        [Inject]
        public IQuestRewardTweenUtil QuestRewardTweenUtil { private get; set; }
        [Inject]
        public QuestPopupDisplayer QuestPopupDisplayer { private get; set; }
        [Inject]
        public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }
        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }

        /// <summary>
        /// The controller's listeners are attached before any presentation is added or the
        /// presentation is started, so events raised by the first presentations reach the handlers
        /// below.
        /// </summary>
        public override void OnRegister()
        {
            StrangeView.View.OnContinueButtonTapped.AddListener(HandleContinueButtonTapped);
            NewQuestAvailableSignal.AddListener(HandleNewQuestAvailable);

            QuestRollupPresentationController = new QuestRollupPresentationController(StrangeView.View, StrangeView.QuestPanelPrefab, StrangeView.QuestPanelConfig, QuestRewardTweenUtil);
            QuestRollupPresentationController.OnQuestShown.AddListener(HandleQuestShown);
            QuestRollupPresentationController.OnProgressAnimationStarted.AddListener(HandleProgressAnimStarted);
            QuestRollupPresentationController.OnAllRewardsCollectedSignal.AddListener(HandleAllRewardsCollected);

            QuestRollupScreenContext context = StrangeView.GetContext();

            for (int i = 0; i < context.Presentations.Count; i++)
            {
                QuestRollupPresentationController.AddQuestPresentation(context.Presentations[i]);
            }

            QuestRollupPresentationController.StartPresentation();
        }

        /// <summary>
        /// Hero quests are skipped. Any other quest gets a presentation built from its current
        /// state, and its Type is forced to NewQuest whatever the generator set.
        /// </summary>
        private void HandleNewQuestAvailable(string newQuestId)
        {
            if (QuestProgressUtils.IsHeroQuest(newQuestId))
            {
                return;
            }

            QuestRollupQuestPresentation presentation = GameOverQuestRollupPresentationGenerator.GeneratePresentationForCurrentQuestState(newQuestId);
            presentation.Type = QuestRollupQuestPresentationType.NewQuest;

            QuestRollupPresentationController.AddQuestPresentation(presentation);
        }

        /// <summary>
        /// A Completed presentation only marks its rewards as displayed. Every other type moves the
        /// quest to Active. Progress is persisted after either branch.
        /// </summary>
        private void HandleQuestShown(QuestRollupQuestPresentation questPresentation)
        {
            if (questPresentation.Type == QuestRollupQuestPresentationType.Completed)
            {
                QuestProgressProvider.MarkRewardsDisplayed(questPresentation.QuestId);
            }
            else
            {
                QuestProgressProvider.SetQuestProgressionState(questPresentation.QuestId, Engine.Data.QuestProgression.ProgressionState.Active);
            }

            QuestProgressProvider.PersistPlayerProgress();
        }

        private void HandleProgressAnimStarted(QuestRollupQuestPresentation presentation)
        {
            // Plays the view's configured ProgressSound each time the controller starts a progress
            // animation.
            GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(StrangeView.View.ProgressSound));
        }

        private void HandleAllRewardsCollected()
        {
            CheckForFuqUnlock();
        }

        /// <summary>
        /// Undoes the new-quest subscription from OnRegister and lets the controller release what
        /// it created.
        /// </summary>
        public override void OnRemove()
        {
            NewQuestAvailableSignal.RemoveListener(HandleNewQuestAvailable);
            QuestRollupPresentationController.Cleanup();
        }

        private void HandleContinueButtonTapped()
        {
            // The queue signal is dispatched from the record history before
            // QuestProgressRecordHistory.Clear runs, so the queue is built while that history is
            // still filled.
            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(new QueuePopupsFromRecordHistoryParams { QueueHeroQuests = true });
            // CleanUp is passed as the display callback. It hands control back to the game-over
            // flow coordinator.
            QuestPopupDisplayer.DisplayAllQueuedPopups(CleanUp);
            QuestProgressRecordHistory.Clear();
        }

        private void CleanUp()
        {
            GameOverFlowCoordinator.HandleQuestRollupDone();
        }

        /// <summary>
        /// Walks NewQuestProgress in order and stops at the first entry that is Completed and is a
        /// feature-unlock quest. Later matches in the same list are not reached by this call. If
        /// nothing matches, the new-quest roll-ins start immediately.
        /// </summary>
        private void CheckForFuqUnlock()
        {
            foreach (GameOverQuestProgressModel.QuestProgressInfo progressInfo in GameOverQuestProgressModel.NewQuestProgress)
            {
                string questId = progressInfo.QuestId;

                if (progressInfo.State != Engine.Data.QuestProgression.ProgressionState.Completed || !QuestDefinitionUtils.IsFeatureUnlockQuest(questId))
                {
                    continue;
                }

                // Subscribed with AddOnce before the toast is dispatched, so the dismissal handler
                // runs a single time for this toast.
                FeatureUnlockToastScreenDismissedSignal.AddOnce(HandleFeatureUnlockToastDismissed);
                ShowFeatureUnlockToastScreenSignal.Dispatch(new ToastArguments
                {
                    Id = questId,
                    PrefabName = "FeatureUnlockToastScreen",
                    PushScreenInsteadOfReplace = true,
                });

                // only one of these screens at a time; the new quest roll-ins start once it is dismissed
                return;
            }

            QuestRollupPresentationController.StartNewQuestRollins();
        }

        /// <summary>
        /// The toast was pushed rather than replacing the rollup, so popping it returns to this
        /// screen before the roll-ins begin.
        /// </summary>
        private void HandleFeatureUnlockToastDismissed()
        {
            ScreenLoader.PopScreen();
            QuestRollupPresentationController.StartNewQuestRollins();
        }
    }
}
