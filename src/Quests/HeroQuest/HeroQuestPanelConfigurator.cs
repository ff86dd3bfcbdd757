/*
 * Fills hero quest panel views with data after the creator has instantiated them. Locked and
 * completed panels only get the base chain data from CreatePanelArgs, and the locked panel also
 * gets the signal it fires when tapped. In-progress panels also get quest panel args built from
 * the passed progress, goal and reward, and then their button panel, step info view and reward
 * group view are set up in that order. The services are fixed at construction, and only the button
 * configurator is created lazily.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelConfigurator
    {
        private readonly ResourceLoader Loader;
        private readonly HeroDataService HeroDataService;
        private readonly QuestPanelViewArgFactory QuestPanelViewArgFactory;
        private readonly LockedItemSignal LockedHeroSignal;
        private readonly QuestRewardCardViewController CardViewController;
        private readonly LocalizationMapper LocalizationService;

        /// <summary>
        /// Built on the first in-progress panel and reused after that, so the hero panel config
        /// passed on later calls is ignored.
        /// </summary>
        private HeroQuestProgressQuestSelectionButtonConfigurator ButtonConfigurator;

        public HeroQuestPanelConfigurator(LockedItemSignal lockedItemSignal, HeroDataService heroDataService, ResourceLoader loader, QuestPanelViewArgFactory questPanelArgFactory, QuestRewardCardViewController cardViewController, LocalizationMapper localizationService)
        {
            LockedHeroSignal = lockedItemSignal;
            HeroDataService = heroDataService;
            Loader = loader;
            QuestPanelViewArgFactory = questPanelArgFactory;
            CardViewController = cardViewController;
            LocalizationService = localizationService;
        }

        /// <summary>
        /// The base data goes in first, and then the signal the view dispatches with its transform
        /// when it is tapped.
        /// </summary>
        public void ConfigureLockedPanel(HeroQuestPanelLockedView lockedView, HeroQuestChainProgress data)
        {
            SetupBasePanel(lockedView, data);
            lockedView.Init(LockedHeroSignal);
        }

        public void ConfigureCompletedPanel(HeroQuestPanelCompletedView completedView, HeroQuestChainProgress data)
        {
            SetupBasePanel(completedView, data);
        }

        /// <summary>
        /// isNewQuest, progress, goal and reward come from the caller and are not read here, so the
        /// same method serves both the live path and the specific-progress path.
        /// </summary>
        public void ConfigureInProgressPanel(HeroQuestPanelProgressView progressView, HeroQuestChainProgress data, HeroQuestInProgressConfig heroPanelConfig, bool isNewQuest, int progress, int goal, QuestReward reward)
        {
            HeroQuestPanelView.PanelDataArgs panelArgs = CreatePanelArgs(data);
            QuestPanelView.DataArgs questPanelArgs = QuestPanelViewArgFactory.CreateArgs(data.CurrentQuestId, isNewQuest, progress, goal, reward);
            // The reward is copied onto the hero panel args before SetData, so both argument sets
            // given to the view carry it.
            panelArgs.Rewards = reward;
            
            // The step info and reward group setups below run after SetData; they read the same
            // args and also need the reward group view that the creator attached earlier.
            progressView.SetData(panelArgs, questPanelArgs);
            SetupButtonPanel(progressView.ButtonPanel, heroPanelConfig);
            SetupQuestStepInfoView(progressView.StepInfoView, panelArgs, questPanelArgs);
            SetupQuestRewardGroupView(progressView.StepInfoView, questPanelArgs, progressView.PanelConfig);
        }
        

        private void SetupBasePanel(HeroQuestPanelView panel, HeroQuestChainProgress data)
        {
            HeroQuestPanelView.PanelDataArgs panelArgs = CreatePanelArgs(data);

            panel.SetPanelData(panelArgs);
        }

        private HeroQuestPanelView.PanelDataArgs CreatePanelArgs(HeroQuestChainProgress data)
        {
            // A new args object is built on each call and is not cached between panels.
            return new HeroQuestPanelView.PanelDataArgs(data, HeroDataService, Loader, LocalizationService);
        }
        
        private void SetupButtonPanel(HeroQuestProgressButtonPanel buttonPanel, HeroQuestInProgressConfig heroPanelConfig)
        {
            ButtonConfigurator = ButtonConfigurator ?? new HeroQuestProgressQuestSelectionButtonConfigurator(Loader, heroPanelConfig);
            buttonPanel.Init(ButtonConfigurator);
            buttonPanel.PopulatePanel();
        }

        private void SetupQuestStepInfoView(QuestStepInfoView infoView, [CanBeNull] HeroQuestPanelView.PanelDataArgs heroQuestPanelDataArgs, [CanBeNull] QuestPanelView.DataArgs questPanelDataArgs)
        {
            // A missing info view or missing quest args skips the setup without error; the hero
            // panel args may be null.
            if (infoView == null || questPanelDataArgs == null) return;
            
            infoView.Setup(heroQuestPanelDataArgs, questPanelDataArgs);
        }

        private void SetupQuestRewardGroupView(QuestStepInfoView infoView, [CanBeNull] QuestPanelView.DataArgs questPanelDataArgs, [NotNull] QuestPanelConfig panelConfig)
        {
            var rewardGroupView = infoView.RewardGroupView;
            // The reward group view is null when the creator's instantiation failed, and the
            // reward setup is then skipped.
            if (rewardGroupView == null || questPanelDataArgs == null) return;
            
            rewardGroupView.Init(panelConfig, questPanelDataArgs, CardViewController);
        }
    }
}
