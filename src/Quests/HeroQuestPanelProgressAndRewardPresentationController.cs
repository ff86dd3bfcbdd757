/*
 * Drives the progress-bar and reward-collection animation for one quest presentation on a hero
 * quest panel, reaching its views through StepInfoView. StartPresentation chooses a path by
 * presentation type: Completed tweens the bar and then shows the collect button, Progressed tweens
 * and then signals that all rewards are collected, and NewQuest sends that signal at once.
 * Collection begins only when a caller invokes StartCollectingRewards, which hands the reward
 * icons to IQuestRewardTweenUtil, and its callbacks raise the per-reward and all-collected
 * signals. The caller ends the sequence with FinishCollectingRewards, and CleanUp cancels tracked
 * progress tweens.
 */
using System;
using System.Collections.Generic;
using BravoNor.Quests.HeroQuest;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
namespace BravoNor.Quests
{
    public class HeroQuestPanelProgressAndRewardPresentationController : QuestPanelProgressAndRewardPresentationController
    {
        private readonly QuestRollupQuestPresentation Presentation;
        private readonly HeroQuestPanelProgressView HeroQuestPanelProgressView;
        private readonly QuestPanelConfig QuestPanelConfig;
        private readonly GameObject ParentView;
        private readonly IQuestRewardTweenUtil RewardTweenUtil;
        private readonly float ProgressTweenTime;
        private readonly LeanTweenType ProgressTweenType;
        private readonly float CollectDelayBetweenMultipleRewards;
        private readonly float CollectFadeTime;
        private readonly float CollectTweenTime;
        private readonly LeanTweenType CollectTweenType;
        /// <summary>
        /// Set by StartPresentation and invoked by FinishCollectingRewards; calling
        /// FinishCollectingRewards before StartPresentation throws a NullReferenceException because
        /// this is still null.
        /// </summary>
        private Action OnComplete;
        
        public readonly Signal<QuestRollupQuestPresentation>
            BackingOnProgressAnimationStarted = new Signal<QuestRollupQuestPresentation>();

        public readonly Signal BackingOnCollectButtonShownSignal = new Signal();

        public readonly Signal BackingOnRewardCollectedSignal = new Signal();
        
        public readonly Signal BackingOnAllRewardsCollectedSignal = new Signal();

        /// <summary>
        /// Progress tweens keyed by their uniqueId: TrackTween adds each entry,
        /// OnTrackedTweenCompleted removes it, and CleanUp cancels whatever is left.
        /// </summary>
        private readonly Dictionary<int, LTDescr> ActiveTweens = new Dictionary<int, LTDescr>();

        public HeroQuestPanelProgressAndRewardPresentationController(
            QuestRollupQuestPresentation presentation,
            HeroQuestPanelProgressView panelView,
            QuestPanelConfig questPanelConfig,
            GameObject parentView,
            IQuestRewardTweenUtil rewardTweenUtil,
            float progressTweenTime,
            LeanTweenType progressTweenType,
            float collectDelayBetweenMultipleRewards,
            float collectFadeTime,
            float collectTweenTime,
            LeanTweenType collectTweenType)
        {
            Presentation = presentation;
            HeroQuestPanelProgressView = panelView;
            QuestPanelConfig = questPanelConfig;
            ParentView = parentView;
            RewardTweenUtil = rewardTweenUtil;
            ProgressTweenTime = progressTweenTime;
            ProgressTweenType = progressTweenType;
            CollectDelayBetweenMultipleRewards = collectDelayBetweenMultipleRewards;
            CollectFadeTime = collectFadeTime;
            CollectTweenTime = collectTweenTime;
            CollectTweenType = collectTweenType;
        }

        public Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted => BackingOnProgressAnimationStarted;
        
        public Signal OnCollectButtonShownSignal => BackingOnCollectButtonShownSignal;

        public Signal OnRewardCollectedSignal => BackingOnRewardCollectedSignal;
        
        public Signal OnAllRewardsCollectedSignal => BackingOnAllRewardsCollectedSignal;

        public void StartPresentation(Action onComplete)
        {
            OnComplete = onComplete;
            
            // A type outside these three cases starts no tween and dispatches no signal.
            switch (Presentation.Type)
            {
                case QuestRollupQuestPresentationType.Completed:
                    var tween = StartProgressTween();
                    tween.onComplete = ShowCollectButton;
                    break;
                case QuestRollupQuestPresentationType.Progressed:
                    var tween2 = StartProgressTween();
                    tween2.onComplete = DispatchAllRewardsCollectedSignal;
                    break;
                case QuestRollupQuestPresentationType.NewQuest:
                    // A new quest has no progress to animate, so the all-collected signal is
                    // dispatched synchronously, before StartPresentation returns.
                    DispatchAllRewardsCollectedSignal();
                    break;
            }
        }

        private void DispatchAllRewardsCollectedSignal()
        {
            OnAllRewardsCollectedSignal.Dispatch();
        }

        /// <summary>
        /// Ends the sequence by running the callback given to StartPresentation; it does not check
        /// whether collection has finished.
        /// </summary>
        public void FinishCollectingRewards()
        {
            OnComplete();
        }

        /// <summary>
        /// Cancels each tracked tween whose descriptor still carries the id it was stored under,
        /// skips any descriptor whose uniqueId has changed since it was tracked, and then empties
        /// the map.
        /// </summary>
        public void CleanUp()
        {
            foreach (int tweenId in ActiveTweens.Keys)
            {
                LTDescr tween = ActiveTweens[tweenId];
                if (tween.uniqueId == tweenId)
                {
                    tween.cancel();
                }
            }
            
            ActiveTweens.Clear();
        }

        /// <summary>
        /// Animates the bar from InitialProgress to FinalProgress over ProgressTweenTime, reporting
        /// each value against the panel's Goal. For example, with initial 3, final 7 and goal 10,
        /// SetProgress receives values rising from 3 to 7, each paired with 10.
        /// </summary>
        private LTDescr StartProgressTween()
        {
            int goal = Presentation.PanelData.Goal;
            int initialProgress = Presentation.InitialProgress;
            int finalProgress = Presentation.FinalProgress;
            
            var tween = TweenFactory.GetInstance().Value(HeroQuestPanelProgressView.gameObject,
                (float newValue) =>
                {
                    HeroQuestPanelProgressView.StepInfoView.HeroesProgressBar.SetProgress(newValue, goal);
                },
                initialProgress, finalProgress, ProgressTweenTime);

            tween.tweenType = ProgressTweenType;
            
            TrackTween(tween);

            OnProgressAnimationStarted.Dispatch(Presentation);
            
            return tween;
        }

        /// <summary>
        /// Runs when the Completed progress tween ends: it makes the reward group collectable and
        /// then tells listeners that the button is shown.
        /// </summary>
        private void ShowCollectButton()
        {
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.SetCollectable(true);
            OnCollectButtonShownSignal.Dispatch();
        }
        
        public void StartCollectingRewards()
        {
            CollectRewards();
        }

        private void CollectRewards()
        {
            // The reward group is made non-collectable and deactivated before the tween util runs;
            // the util still receives the group's icon views and transform.
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.SetCollectable(false);
            
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.gameObject.SetActive(false);
        
            // Passes the timing and easing settings given to the constructor, plus two callbacks:
            // each collected reward raises OnRewardCollectedSignal, and the end of collection
            // raises OnAllRewardsCollectedSignal.
            RewardTweenUtil.CollectRewards(new QuestRewardTweenTweenUtil.RewardCollectionArgs
            {
                QuestPanelConfig = QuestPanelConfig,
                ParentViewWithCanvas = ParentView,
                DataArgs = Presentation.PanelData,
                DelayBetweenMultipleRewards = CollectDelayBetweenMultipleRewards,
                FadeTime = CollectFadeTime,
                TweenTime = CollectTweenTime,
                TweenType = CollectTweenType,
                RewardsIconViewList = HeroQuestPanelProgressView.StepInfoView.RewardGroupView.RewardIconViews,
                OnRewardCollectedAction = () => { OnRewardCollectedSignal.Dispatch(); },
                OnRewardAllCollectedAction = DispatchAllRewardsCollectedSignal,
                RewardPanelTransform = HeroQuestPanelProgressView.StepInfoView.RewardGroupView.transform
            });
        }

        /// <summary>
        /// Records the tween under its uniqueId and registers OnTrackedTweenCompleted with that id
        /// as the callback argument, so the completion handler can find the right entry.
        /// </summary>
        private void TrackTween(LTDescr tween)
        {
            int tweenId = tween.uniqueId;
            ActiveTweens[tweenId] = tween;
            tween.setOnComplete(OnTrackedTweenCompleted, tweenId);
        }

        /// <summary>
        /// Unboxes the id passed through setOnComplete and drops its entry; removing an id that is
        /// already gone has no effect.
        /// </summary>
        private void OnTrackedTweenCompleted(object tweenCallbackObj)
        {
            int tweenId = (int)tweenCallbackObj;
            ActiveTweens.Remove(tweenId);
        }
    }
}
