/*
 * Builds hero quest panel views by picking a prefab from the chain status and passing the new view
 * to a configurator that is created lazily and shared. Every load is lazy and cached: the hero
 * panel config, the three panel prefabs, the quest panel config and the configurator are each
 * loaded or created once on first need. One creation path reads live progress, goal and reward for
 * in-progress chains, and the other takes those values from the caller. Progress panels also get
 * the shared quest panel config and a reward group view instance before the configurator fills
 * them.
 */
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelCreator
    {
        /// <summary>
        /// Each prefab is loaded the first time a panel of its kind is needed, and then reused.
        /// </summary>
        private GameObject LockedPanelPrefab;
        private GameObject CompletedPanelPrefab;
        private GameObject ProgressPanelPrefab;

        private QuestPanelConfig PanelConfig;
        private HeroQuestInProgressConfig HeroPanelConfig;

        private HeroQuestPanelConfigurator PanelConfigurator;
        
        [Inject]
        public ResourceLoader Loader { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public LockedItemSignal LockedHeroSignal { private get; set; }

        [Inject]
        public QuestPanelViewArgFactory QuestPanelViewArgFactory { private get; set; }

        [Inject]
        public QuestRewardCardViewController CardViewController { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationService { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }
        
        [Inject]
        public QuestProvider QuestProvider { private get; set; }


        /// <summary>
        /// Loads the shared quest panel config on first call and returns the cached instance after
        /// that.
        /// </summary>
        public QuestPanelConfig GetOrLoadQuestPanelConfig()
        {
            PanelConfig = PanelConfig ?? Loader.LoadResource<QuestPanelConfig>("Prefabs/UI/QuestPanelConfig");
            return PanelConfig;
        }
        
        public HeroQuestPanelView CreatePanelWithCurrentProgress(HeroQuestChainProgress data, Transform parent)
        {
            // The hero panel config must be loaded first, because the Create methods below read
            // their prefab paths from it.
            EnsureHeroPanelConfigLoaded();
            // Built once from the injected services; if this runs before injection is done, the
            // stored nulls stay in the configurator.
            PanelConfigurator = PanelConfigurator ?? new HeroQuestPanelConfigurator(LockedHeroSignal, HeroDataService, Loader, QuestPanelViewArgFactory, CardViewController, LocalizationService);
            
            // Locked and completed chains only get base data; a status outside the three handled
            // cases throws ArgumentOutOfRangeException.
            switch (data.ChainProgressStatus)
            {
                case QuestChainStatus.Locked:
                    HeroQuestPanelLockedView lockedView = CreateLockedPanel(parent);
                    PanelConfigurator.ConfigureLockedPanel(lockedView, data);
                    return lockedView;
                case QuestChainStatus.Complete:
                    HeroQuestPanelCompletedView completedView = CreateCompletePanel(parent);
                    PanelConfigurator.ConfigureCompletedPanel(completedView, data);
                    return completedView;
                case QuestChainStatus.InProgress:
                    HeroQuestPanelProgressView progressView = CreateProgressPanel(parent);
                    // Live values for the chain's current quest; isNewQuest is always false on
                    // this path.
                    int progress = QuestProgressUtils.GetTotalQuestProgress(data.CurrentQuestId);
                    int goal = QuestDefinitionUtils.GetTotalQuestGoal(data.CurrentQuestId);
                    QuestReward reward = QuestProvider.GetQuestReward(data.CurrentQuestId);
                    PanelConfigurator.ConfigureInProgressPanel(progressView, data, HeroPanelConfig, false, progress, goal, reward);
                    return progressView;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Same status switch as above, but progress, goal, reward and isNewQuest come from the
        /// caller, which lets a panel show a chosen snapshot instead of live values.
        /// </summary>
        public HeroQuestPanelView CreatePanelWithSpecificProgress(HeroQuestChainProgress data, bool isNewQuest, int progress, int goal, QuestReward reward, Transform parent)
        {
            EnsureHeroPanelConfigLoaded();
            PanelConfigurator = PanelConfigurator ?? new HeroQuestPanelConfigurator(LockedHeroSignal, HeroDataService, Loader, QuestPanelViewArgFactory, CardViewController, LocalizationService);
            
            switch (data.ChainProgressStatus)
            {
                case QuestChainStatus.Locked:
                    HeroQuestPanelLockedView lockedView = CreateLockedPanel(parent);
                    PanelConfigurator.ConfigureLockedPanel(lockedView, data);
                    return lockedView;
                case QuestChainStatus.Complete:
                    HeroQuestPanelCompletedView completedView = CreateCompletePanel(parent);
                    PanelConfigurator.ConfigureCompletedPanel(completedView, data);
                    return completedView;
                case QuestChainStatus.InProgress:
                    HeroQuestPanelProgressView progressView = CreateProgressPanel(parent);
                    PanelConfigurator.ConfigureInProgressPanel(progressView, data, HeroPanelConfig, isNewQuest, progress, goal, reward);
                    return progressView;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private void EnsureHeroPanelConfigLoaded()
        {
            if (HeroPanelConfig == null)
            {
                HeroPanelConfig = Loader.LoadResource<HeroQuestInProgressConfig>(HeroQuestInProgressConfig.HERO_QUEST_PROGRESS_CONFIG_PATH);
            }
        }

        private HeroQuestPanelLockedView CreateLockedPanel(Transform parent)
        {
            // CreateLockedPanel and CreateCompletePanel rely on EnsureHeroPanelConfigLoaded having
            // run, because they read HeroPanelConfig without loading it.
            LockedPanelPrefab = LockedPanelPrefab ?? Loader.LoadResource<GameObject>(HeroPanelConfig.LockedPanelPrefabPath);
            var viewGO = CreatePanel<HeroQuestPanelLockedView>(LockedPanelPrefab, parent);
            // Each instance is renamed to a fixed name, so sibling panels of the same kind share
            // that name.
            viewGO.name = "cmp_HeroQuestLocked";

            return viewGO;
        }
        
        private HeroQuestPanelCompletedView CreateCompletePanel(Transform parent)
        {
            CompletedPanelPrefab = CompletedPanelPrefab ?? Loader.LoadResource<GameObject>(HeroPanelConfig.CompletedPanelPrefabPath);
            var viewGO = CreatePanel<HeroQuestPanelCompletedView>(CompletedPanelPrefab, parent);
            viewGO.name = "cmp_HeroQuestCompleted";

            return viewGO;
        }

        private HeroQuestPanelProgressView CreateProgressPanel(Transform parent)
        {
            // Loads the hero config here as well if it is still missing, so this method does not
            // depend on the call order.
            HeroPanelConfig = HeroPanelConfig ?? Loader.LoadResource<HeroQuestInProgressConfig>(HeroQuestInProgressConfig.HERO_QUEST_PROGRESS_CONFIG_PATH);
            ProgressPanelPrefab = ProgressPanelPrefab ?? Loader.LoadResource<GameObject>(HeroPanelConfig.ProgressPanelPrefabPath);
            // The quest panel config must be set before SetupQuestStepPanel, because
            // CreateRewardGroupView reads its reward group prefab.
            PanelConfig = GetOrLoadQuestPanelConfig();
            var viewGO = CreatePanel<HeroQuestPanelProgressView>(ProgressPanelPrefab, parent);
            viewGO.PanelConfig = PanelConfig;

            // The reward group view attached here is the one the configurator later fills with the
            // quest rewards.
            SetupQuestStepPanel(viewGO);
            
            viewGO.name = "cmp_HeroQuestProgress";

            return viewGO;
        }

        private void SetupQuestStepPanel(HeroQuestPanelProgressView progressView)
        {
            var infoView = progressView.StepInfoView;
            
            infoView.RewardGroupView = CreateRewardGroupView(infoView.RewardGroupViewHolder);

        }

        /// <summary>
        /// SetParent with false keeps the prefab's local position and scale under the new parent;
        /// GetComponent returns null if the prefab lacks the component T.
        /// </summary>
        private T CreatePanel<T>(GameObject prefab, Transform parent) where T : HeroQuestPanelView
        {
            var go = GameObject.Instantiate(prefab);
            go.transform.SetParent(parent, false);
            return go.GetComponent<T>();
        }

        private QuestPanelRewardGroupView CreateRewardGroupView(GameObject parent)
        {
            var prefab = PanelConfig.RewardGroupViewPrefab;
            var instance = GameObject.Instantiate(prefab);
            // A null instance leaves the step info view without a reward group, and the
            // configurator then skips the reward setup.
            if (instance == null) return null;
            
            instance.transform.SetParent(parent.transform, false);
            instance.name = "cmp_QuestPanelRewards";

            return instance.GetComponent<QuestPanelRewardGroupView>();
        }
    }
}
