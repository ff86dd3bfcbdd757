/*
 * Builds quest popups. CreatePopup asks the resource cache for the popup prefab. When the cache
 * reports the result, HandlePopupCached instantiates the prefab under the given parent, configures
 * it and passes the view to the caller's callback. Hero popup types get a hero quest panel and a
 * hero presentation controller, and every other type gets a normal quest panel and a normal
 * controller. Both paths wire the same two steps through signals: once the collect button is
 * shown, the next input on the popup starts reward collection, and once all rewards are collected,
 * completion popups show an extra reward screen before collection finishes.
 */
using System;
using BravoNor.Common;
using BravoNor.Core.Services;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Quests.HeroQuest;
using BravoNor.Utilities;
using strange.extensions.injector.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class HeroesQuestPopupFactory : QuestPopupFactory
    {
        /// <summary>
        /// The same path is cached here and handed back to HandlePopupCached, which reads the
        /// prefab out of the cache by it.
        /// </summary>
        private const string POPUP_PREFAB_PATH = "Prefabs/UI/Quests/QuestPopup";

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        [Inject]
        public ResourceCache ResourceCache { private get; set; }

        [Inject]
        public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        [Inject]
        public QuestPanelFactory PanelFactory { private get; set; }

        [Inject]
        public QuestPanelViewArgFactory QuestPanelViewArgFactory { private get; set; }

        [Inject]
        public IQuestRewardTweenUtil IQuestRewardTweenUtil { private get; set; }

        [Inject]
        public HeroQuestPanelCreator HeroPanelCreator { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public GameOverQuestRollupPresentationGenerator
            GameOverQuestRollupPresentationGenerator { private get; set; }

        [Inject]
        public ShowRewardsSignal ShowRewardsSignal { private get; set; }

        /// <summary>
        /// Returns the cache's load request; the configured view is delivered only through
        /// onCreated, not through the return value.
        /// </summary>
        public ResourceLoadRequest CreatePopup(QuestPopupConfig questPopupConfig, GameObject parent,
            Action<QuestPopupView> onCreated)
        {
            // The lambda captures the config, parent and callback, because the cache callback
            // itself supplies only the path and a success flag.
            ResourceLoadRequest request = ResourceCache.CacheResource(POPUP_PREFAB_PATH,
                (path, success) => HandlePopupCached(path, success, questPopupConfig, parent, onCreated));
            return request;
        }

        /// <summary>
        /// Runs as the cache callback. A failed load throws instead of calling the callback, so
        /// onCreated is never invoked in that case.
        /// </summary>
        private void HandlePopupCached(string path, bool success, QuestPopupConfig questPopupConfig, GameObject parent,
            Action<QuestPopupView> callback)
        {
            if (!success)
            {
                throw new Exception("Could not load Quest Popup prefab @ " + path);
            }

            // The cast throws if the cached object under this path is not a GameObject.
            GameObject prefab = (GameObject) ResourceCache.GetCachedResource(path);

            GameObject popupGameObject = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(prefab, parent);
            QuestPopupView popupView = popupGameObject.GetComponent<QuestPopupView>();
            // Configuration happens before the callback so the caller receives a view whose type,
            // panel, rewards and controller are already set.
            ConfigureView(popupView, questPopupConfig);
            callback(popupView);
        }

        /// <summary>
        /// Applies the flags and the per-type look that both paths share through SetPopupType, then
        /// hands off to the hero or normal setup.
        /// </summary>
        private void ConfigureView(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            // Completed and HeroCompleted popups are both completion popups and tap-to-continue;
            // every other type is neither.
            popupView.IsCompletion = IsCompletionPopup(questPopupConfig);
            popupView.TapToContinue = IsCompletionPopup(questPopupConfig);
            popupView.SetPopupType(questPopupConfig.QuestPopupType, ResourceLoader);

            if (IsHeroQuestPopup(questPopupConfig))
            {
                ConfigureViewAsHeroQuestPopup(popupView, questPopupConfig);
            }
            else
            {
                ConfigureViewAsNormalQuestPopup(popupView, questPopupConfig);
            }
        }

        /// <summary>
        /// HeroProgress, HeroCompleted and HeroNew take the hero path; Invalid, Progress, New and
        /// Completed fall to the normal path.
        /// </summary>
        private bool IsHeroQuestPopup(QuestPopupConfig questPopupConfig)
        {
            switch (questPopupConfig.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.HeroProgress:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return true;
                default:
                    return false;
            }
        }

        private bool IsCompletionPopup(QuestPopupConfig questPopupConfig)
        {
            switch (questPopupConfig.QuestPopupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.Completed:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// New and HeroNew count as new; the normal path repeats the same test inline when it
        /// builds its panel args.
        /// </summary>
        private bool IsNewPopup(QuestPopupConfig questPopupConfig)
        {
            return questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroNew
                   || questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.New;
        }

        /// <summary>
        /// Creates a quest panel in PanelHolder with refreshing turned off and fills it from the
        /// config. Then builds a controller that plays progress from InitialProgress to
        /// FinalProgress, followed by the rewards.
        /// </summary>
        private void ConfigureViewAsNormalQuestPopup(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            popupView.Panel = PanelFactory.Create(popupView.PanelHolder);
            popupView.Panel.SetRefreshable(false);

            bool isNew = questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.HeroNew
                         || questPopupConfig.QuestPopupType == QuestPopupTypeViewArg.QuestPopupType.New;
            // The panel's own data is built with FinalProgress, while the presentation's PanelData
            // below is built with InitialProgress and an IN_PROGRESS state.
            QuestPanelView.DataArgs args = QuestPanelViewArgFactory.CreateArgs(questPopupConfig.QuestId, isNew,
                questPopupConfig.FinalProgress, questPopupConfig.GoalProgress,
                questPopupConfig.Reward);
            popupView.Panel.PopulateData(args);

            // Copies gems, silver, sparks and card into the view; a missing card id becomes -1.
            popupView.Rewards = GenerateAllRewards(questPopupConfig.Reward);

            // The record the controller plays: start and end progress, panel data at the starting
            // progress, and a rollup type derived from the popup type, so for example Progress
            // gives Progressed.
            QuestRollupQuestPresentation presentation = new QuestRollupQuestPresentation
            {
                InitialProgress = questPopupConfig.InitialProgress,
                FinalProgress = questPopupConfig.FinalProgress,
                PanelData =
                    GameOverQuestRollupPresentationGenerator.GenerateDataArgs(questPopupConfig.QuestId,
                        ProgressionState.IN_PROGRESS, questPopupConfig.InitialProgress, questPopupConfig.Reward),
                QuestId = questPopupConfig.QuestId,
                Type = GetRollupTypeFromPopupType(questPopupConfig.QuestPopupType)
            };

            // The progress and collection tween timings are read from the newly created panel, so
            // they follow that panel's own settings.
            NormalQuestPanelProgressAndRewardPresentationController controller =
                new NormalQuestPanelProgressAndRewardPresentationController(presentation, popupView.Panel,
                    HeroPanelCreator.GetOrLoadQuestPanelConfig(), popupView.gameObject, IQuestRewardTweenUtil,
                    popupView.Panel.ProgressTweenTime, popupView.Panel.ProgressTweenType,
                    popupView.Panel.DelayBetweenMultipleRewards,
                    popupView.Panel.CollectFadeTime, popupView.Panel.CollectTweenTime,
                    popupView.Panel.CollectTweenType);

            popupView.SetPresentationController(controller);

            // Only after the collect button is shown does a listener go on InputSignal, and it
            // fires once. The first input after that point starts collecting rewards, and this
            // hookup does not start it again.
            controller.OnCollectButtonShownSignal.AddOnce(() =>
            {
                popupView.InputSignal.AddOnce(controller.StartCollectingRewards);
            });

            // After collection, ShowExtraRewardScreens decides whether an extra reward screen
            // comes before FinishCollectingRewards.
            controller.OnAllRewardsCollectedSignal.AddOnce(() => { ShowExtraRewardScreens(questPopupConfig, controller); });
        }

        /// <summary>
        /// Follows the same flow as the normal path, with three differences. The panel comes from
        /// HeroPanelCreator and starts at InitialProgress. The presentation also carries hero panel
        /// data built from the hero quest chain progress.
        /// </summary>
        private void ConfigureViewAsHeroQuestPopup(QuestPopupView popupView, QuestPopupConfig questPopupConfig)
        {
            popupView.HeroQuestPanel = HeroPanelCreator.CreatePanelWithSpecificProgress(
                questPopupConfig.HeroQuestChainProgress, IsNewPopup(questPopupConfig), questPopupConfig.InitialProgress,
                questPopupConfig.GoalProgress,
                questPopupConfig.Reward, popupView.HeroQuestPanelHolder);
            // Stretches the hero panel to fill its holder, with anchors at the holder's corners
            // and zero offsets. This is skipped if the panel's transform is not a RectTransform.
            RectTransform rectTransform = popupView.HeroQuestPanel.transform as RectTransform;
            if (rectTransform != null)
            {
                rectTransform.anchorMax = Vector2.one;
                rectTransform.anchorMin = Vector2.zero;
                rectTransform.offsetMax = Vector2.zero;
                rectTransform.offsetMin = Vector2.zero;
            }

            popupView.Rewards = GenerateAllRewards(questPopupConfig.Reward);

            QuestRollupQuestPresentation presentation = new QuestRollupQuestPresentation
            {
                InitialProgress = questPopupConfig.InitialProgress,
                FinalProgress = questPopupConfig.FinalProgress,
                HeroPanelData =
                    new HeroQuestPanelView.PanelDataArgs(questPopupConfig.HeroQuestChainProgress, HeroDataService,
                        ResourceLoader, LocalizationMapper),
                PanelData =
                    GameOverQuestRollupPresentationGenerator.GenerateDataArgs(questPopupConfig.QuestId,
                        ProgressionState.IN_PROGRESS, questPopupConfig.InitialProgress, questPopupConfig.Reward),
                QuestId = questPopupConfig.QuestId,
                Type = GetRollupTypeFromPopupType(questPopupConfig.QuestPopupType)
            };

            // The hero panel must be a HeroQuestPanelProgressView, or these casts throw. Tween
            // timings come from its step info view rather than from the panel itself.
            HeroQuestPanelProgressView heroQuestPanelProgressView = (HeroQuestPanelProgressView) popupView.HeroQuestPanel;
            QuestStepInfoView questStepInfoView = (heroQuestPanelProgressView).StepInfoView;
            HeroQuestPanelProgressAndRewardPresentationController controller =
                new HeroQuestPanelProgressAndRewardPresentationController(presentation, ((HeroQuestPanelProgressView) popupView.HeroQuestPanel),
                    HeroPanelCreator.GetOrLoadQuestPanelConfig(), popupView.gameObject, IQuestRewardTweenUtil,
                    questStepInfoView.ProgressTweenTime, questStepInfoView.ProgressTweenType,
                    questStepInfoView.DelayBetweenMultipleRewards,
                    questStepInfoView.CollectFadeTime, questStepInfoView.CollectTweenTime,
                    questStepInfoView.CollectTweenType);

            popupView.SetPresentationController(controller);

            // Uses the same once-only input hookup as the normal path.
            controller.OnCollectButtonShownSignal.AddOnce(() =>
            {
                popupView.InputSignal.AddOnce(controller.StartCollectingRewards);
            });

            controller.OnAllRewardsCollectedSignal.AddOnce(() => { ShowExtraRewardScreens(questPopupConfig, controller); });
        }

        /// <summary>
        /// For completion popups, dispatches ShowRewardsSignal with only the card reward and passes
        /// FinishCollectingRewards as its callback, leaving the finish to whoever handles that
        /// signal. Other popups finish at once.
        /// </summary>
        private void ShowExtraRewardScreens(QuestPopupConfig questPopupConfig,
            QuestPanelProgressAndRewardPresentationController controller)
        {
            if (IsCompletionPopup(questPopupConfig))
            {
                ShowRewardsSignal.Dispatch(GenerateRewardsForExtraRewardScreen(questPopupConfig.Reward),
                    controller.FinishCollectingRewards);
            }
            else
            {
                controller.FinishCollectingRewards();
            }
        }

        /// <summary>
        /// Maps hero and normal popup types alike to rollup types. Invalid is treated as a new
        /// quest, and any value outside the seven listed throws ArgumentOutOfRangeException.
        /// </summary>
        private QuestRollupQuestPresentationType GetRollupTypeFromPopupType(
            QuestPopupTypeViewArg.QuestPopupType popupType)
        {
            switch (popupType)
            {
                case QuestPopupTypeViewArg.QuestPopupType.Invalid:
                case QuestPopupTypeViewArg.QuestPopupType.New:
                case QuestPopupTypeViewArg.QuestPopupType.HeroNew:
                    return QuestRollupQuestPresentationType.NewQuest;
                case QuestPopupTypeViewArg.QuestPopupType.Progress:
                case QuestPopupTypeViewArg.QuestPopupType.HeroProgress:
                    return QuestRollupQuestPresentationType.Progressed;
                case QuestPopupTypeViewArg.QuestPopupType.Completed:
                case QuestPopupTypeViewArg.QuestPopupType.HeroCompleted:
                    return QuestRollupQuestPresentationType.Completed;
                default:
                    throw new ArgumentOutOfRangeException("popupType", popupType, null);
            }
        }

        /// <summary>
        /// Builds the full reward set shown on the popup. For example, a reward of 10 gems and no
        /// card id gives Gems 10 and CardId -1.
        /// </summary>
        private GameOver.Rewards GenerateAllRewards(Engine.Data.QuestReward questReward)
        {
            return new GameOver.Rewards()
            {
                Gems = questReward.gems,
                Silver = questReward.silver,
                Sparks = questReward.sparks,
                CardId = questReward.cardId ?? -1
            };
        }

        /// <summary>
        /// The extra screen gets only the card id, with -1 when there is none; gems, silver and
        /// sparks keep their default values.
        /// </summary>
        private GameOver.Rewards GenerateRewardsForExtraRewardScreen(Engine.Data.QuestReward questReward)
        {
            return new GameOver.Rewards()
            {
                CardId = questReward.cardId ?? -1
            };
        }
    }
}
