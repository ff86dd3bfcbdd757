/*
 * Plays the progress and reward-collection sequence for one quest presentation on a standard
 * QuestPanelView, calling the panel directly rather than through a step view. The presentation
 * type decides the path: Completed animates the bar and then enables collection, Progressed
 * animates and then signals that all rewards are collected, and NewQuest sends that signal
 * immediately. StartCollectingRewards hands the panel's reward icons to IQuestRewardTweenUtil,
 * whose callbacks fire the reward signals, and FinishCollectingRewards then runs the callback
 * saved by StartPresentation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Quests
{
    public class NormalQuestPanelProgressAndRewardPresentationController : QuestPanelProgressAndRewardPresentationController
    {
        private readonly QuestRollupQuestPresentation Presentation;
        private readonly QuestPanelView PanelView;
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
        /// Saved by StartPresentation for FinishCollectingRewards to run, and null until
        /// StartPresentation has been called.
        /// </summary>
        private Action OnComplete;

        /// <summary>
        /// Exposed both as public fields and through the matching properties below; each pair
        /// refers to the same Signal object.
        /// </summary>
        public readonly Signal<QuestRollupQuestPresentation>
            BackingOnProgressAnimationStarted = new Signal<QuestRollupQuestPresentation>();

        public readonly Signal BackingOnCollectButtonShownSignal = new Signal();

        public readonly Signal BackingOnRewardCollectedSignal = new Signal();
        
        public readonly Signal BackingOnAllRewardsCollectedSignal = new Signal();

        /// <summary>
        /// Tweens started by this controller, keyed by uniqueId, so that CleanUp can cancel the
        /// ones that are still tracked.
        /// </summary>
        private readonly Dictionary<int, LTDescr> ActiveTweens = new Dictionary<int, LTDescr>();

        public NormalQuestPanelProgressAndRewardPresentationController(
            QuestRollupQuestPresentation presentation,
            QuestPanelView panelView,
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
            PanelView = panelView;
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
            
            // Types other than these three leave the presentation idle, with no tween and no
            // signal.
            switch (Presentation.Type)
            {
                case QuestRollupQuestPresentationType.Completed:
                    var tween = StartProgressTween();
                    tween.onComplete = ShowCollectButton;
                    break;
                case QuestRollupQuestPresentationType.Progressed:
                    var tween2 = StartProgressTween();
                    // When the quest has only progressed, the end of the bar tween is treated as
                    // the end of collection, and no collect button is shown.
                    tween2.onComplete = DispatchAllRewardsCollectedSignal;
                    break;
                case QuestRollupQuestPresentationType.NewQuest:
                    DispatchAllRewardsCollectedSignal();
                    break;
            }
        }

        private void DispatchAllRewardsCollectedSignal()
        {
            OnAllRewardsCollectedSignal.Dispatch();
        }

        public void FinishCollectingRewards()
        {
            OnComplete();
        }

        /// <summary>
        /// Only descriptors whose uniqueId still equals the key they were stored under are
        /// cancelled, and the map is cleared afterwards in every case.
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
        /// Builds a value tween on the panel's GameObject that feeds SetProgress with values from
        /// InitialProgress up to FinalProgress, each paired with Goal; with 2, 6 and 6, the bar
        /// runs from 2 to 6 out of 6. The tween is tracked and the started signal fires before the
        /// caller sets its onComplete.
        /// </summary>
        private LTDescr StartProgressTween()
        {
            int goal = Presentation.PanelData.Goal;
            int initialProgress = Presentation.InitialProgress;
            int finalProgress = Presentation.FinalProgress;
            
            var tween = TweenFactory.GetInstance().Value(PanelView.gameObject,
                (float newValue) =>
                {
                    PanelView.SetProgress(newValue, goal);
                },
                initialProgress, finalProgress, ProgressTweenTime);

            tween.tweenType = ProgressTweenType;
            
            TrackTween(tween);

            OnProgressAnimationStarted.Dispatch(Presentation);
            
            return tween;
        }

        private void ShowCollectButton()
        {
            PanelView.SetCollectable(true);
            OnCollectButtonShownSignal.Dispatch();
        }
        
        /// <summary>
        /// Turns off collecting on the panel, then starts the reward tweens using the panel's icon
        /// views and the reward panel's transform.
        /// </summary>
        public void StartCollectingRewards()
        {
            PanelView.SetCollectable(false);

            RewardTweenUtil.CollectRewards(new QuestRewardTweenTweenUtil.RewardCollectionArgs
            {
                QuestPanelConfig = QuestPanelConfig,
                ParentViewWithCanvas = ParentView,
                DataArgs = Presentation.PanelData,
                DelayBetweenMultipleRewards = CollectDelayBetweenMultipleRewards,
                FadeTime = CollectFadeTime,
                TweenTime = CollectTweenTime,
                TweenType = CollectTweenType,
                RewardsIconViewList = PanelView.RewardIconViews,
                OnRewardCollectedAction = () => { OnRewardCollectedSignal.Dispatch(); },
                OnRewardAllCollectedAction = DispatchAllRewardsCollectedSignal,
                RewardPanelTransform = PanelView.RewardPanel.transform
            });
            
            // The reward panel is deactivated only after CollectRewards has been called with its
            // transform and icon views.
            PanelView.RewardPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Stores the tween by uniqueId and passes that id back to OnTrackedTweenCompleted as the
        /// callback argument.
        /// </summary>
        private void TrackTween(LTDescr tween)
        {
            int tweenId = tween.uniqueId;
            ActiveTweens[tweenId] = tween;
            tween.setOnComplete(OnTrackedTweenCompleted, tweenId);
        }

        /// <summary>
        /// The callback argument is the boxed id from TrackTween; it is unboxed and its entry is
        /// removed.
        /// </summary>
        private void OnTrackedTweenCompleted(object tweenCallbackObj)
        {
            int tweenId = (int)tweenCallbackObj;
            ActiveTweens.Remove(tweenId);
        }
    }
}
