/*
 * Runs the quest list screen. On registration it reads the HeroQuests toggle, wires the tab, back
 * and SKU buttons, has the view create its panels, and fills them from the client's active
 * non-hero quests. VisibleQuestIds mirrors ActivePanels index by index: each entry holds the quest
 * shown in that panel, or an empty string for an empty or refreshing slot. A new quest claims the
 * first empty slot, and a refresh request empties its slot before asking the provider for a
 * replacement. Every frame, Update turns the first panel after the listed quests (and after a
 * refreshing slot) into a refreshing or countdown panel and disables the animators after it.
 */
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using BravoNor.DeckEditor;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestScreenViewMediator : Mediator
    {

        /// <summary>
        /// The countdown from the previous timer frame. It stays null until the first such frame,
        /// so no tick sound plays on that frame.
        /// </summary>
        private TimeSpan? PreviousTimeUntilQuestUpdate;

        /// <summary>
        /// Read once in OnRegister. Both the tab setup and EnableHeroQuestPanel check it.
        /// </summary>
        bool IsHeroQuestEnabled;

        private readonly AnimationParameter SwipeParameter = new AnimationParameter { Name = "Swipe_Trigger" };

        /// <summary>
        /// Holds one entry per active panel. Its size is fixed by InitializeActiveQuestList and is
        /// never changed afterward.
        /// </summary>
        private readonly List<string> VisibleQuestIds = new List<string>();

        public QuestScreenViewMediator()
        {
        }

        [Inject]
        public QuestScreenView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public QuestRefreshTimeKeeper QuestRefreshTimeKeeper { private get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public ClientQuestHolder ClientQuestHolder { private get; set; }

        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }

        [Inject]
        public QuestAvailabilityUpdatedSignal QuestAvailabilityUpdatedSignal { private get; set; }

        [Inject]
        public PrefabListLoadableScreen Screen { private get; set; }

        [Inject]
        public NotifyGameOverFlowCoordinatorExtraScreenClosedSignal NotifyGameOverFlowCoordinatorExtraScreenClosedSignal { private get; set; }

        [Inject]
        public NewQuestAvailableSignal NewQuestAvailableSignal { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public QuestPanelFactory QuestPanelFactory { private get; set; }

        [Inject]
        public FeatureTogglesInterface Toggles { private get; set; }

        [Inject]
        public CancelLockedItemSignal CancelLockedToastSignal { private get; set; }

        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }

        /// <summary>
        /// Order matters here. CreateViews must come before InitializeActiveQuestList, which sizes
        /// VisibleQuestIds from ActivePanels.Count. That list must exist before PopulatePanels
        /// writes into it by index.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();

            IsHeroQuestEnabled = Toggles.IsEnabled("HeroQuests");

            SetupTabsButtons();

            View.BackButtonPressedSignal.AddListener(OnBackButtonPressed);
            View.SkuButtonPressedSignal.AddListener(OnSkuButtonPressed);
            NewQuestAvailableSignal.AddListener(ShowQuestAsNew);

            View.CreateViews(QuestPanelFactory, ResourceLoader);

            EnableQuestPanel();

            InitializeActiveQuestList();
            PopulatePanels();

            // Panel signals are hooked up only after the panels are populated. The loop is bounded
            // by both counts.
            for (int i = 0; i < View.ActivePanels.Count && i < View.PanelViews.Count; ++i)
            {
                QuestPanelView panelView = View.ActivePanels[i];
                panelView.OnPanelUpdatedSignal.AddListener(UpdateIncomingPanel);
                panelView.RefreshButtonPressedSignal.AddListener(RefreshPanel);
            }
        }

        /// <summary>
        /// With the toggle off, both tab buttons are hidden and no tap listeners are added.
        /// </summary>
        private void SetupTabsButtons()
        {
            View.HeroQuestButton.gameObject.SetActive(IsHeroQuestEnabled);
            View.QuestButton.gameObject.SetActive(IsHeroQuestEnabled);

            if (!IsHeroQuestEnabled)
            {
                return;
            }

            View.HeroQuestButton.TapSignal.AddListener(EnableHeroQuestPanel);
            View.QuestButton.TapSignal.AddListener(EnableQuestPanel);
        }

        private void InitializeActiveQuestList()
        {
            for (int i = 0; i < View.ActivePanels.Count; ++i)
            {
                // add a placeholder id for each panel
                VisibleQuestIds.Add(String.Empty);
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.BackButtonPressedSignal.RemoveListener(OnBackButtonPressed);
            View.SkuButtonPressedSignal.RemoveListener(OnSkuButtonPressed);

            View.HeroQuestButton.TapSignal.RemoveListener(EnableHeroQuestPanel);
            View.QuestButton.TapSignal.RemoveListener(EnableQuestPanel);

            NewQuestAvailableSignal.RemoveListener(ShowQuestAsNew);

            for (int i = 0; i < View.ActivePanels.Count && i < View.PanelViews.Count; ++i)
            {
                QuestPanelView panelView = View.ActivePanels[i];
                panelView.OnPanelUpdatedSignal.RemoveListener(UpdateIncomingPanel);
                panelView.RefreshButtonPressedSignal.RemoveListener(RefreshPanel);
            }
        }

        /// <summary>
        /// Worked example: 2 quests with IsRefreshing true gives 3. Panels 0 and 1 show quests,
        /// panel 2 is the refreshing slot, panel 3 becomes the timer, and panel 4 only has its
        /// animator disabled. With 5 panels, 4 quests plus a refresh gives 5, so nothing is done.
        /// </summary>
        public void Update()
        {
            // Empty panels and the "Refreshing" panel come after the quests, so
            // we need to offset that in case a quest gets replaced.
            int numberOfSpecialPanels = ClientQuestHolder.GetActiveNonHeroQuests().Count;
            if (QuestProvider.IsRefreshing)
            {
                ++numberOfSpecialPanels;
            }

            if (numberOfSpecialPanels >= View.ActivePanels.Count)
            {
                return;
            }

            // The timer or refreshing panel can never offer a refresh.
            View.ActivePanels[numberOfSpecialPanels].SetRefreshable(false);

            // While a request is in flight, the panel shows the refreshing text instead of the
            // countdown.
            if (QuestProvider.IsRequesting)
            {
                string refreshingQuestinHeader = LocalizationMapper.TranslateString("QUEST_REFRESHING");
                View.ActivePanels[numberOfSpecialPanels].PopulateAsRefreshing(refreshingQuestinHeader);
            }
            else
            {
                TimeSpan nextQuestTime = QuestRefreshTimeKeeper.NextQuestTime();

                // The tick sound plays when the seconds component differs from the last frame's
                // value. This is roughly once per second.
                if (HasSecondsChanged(nextQuestTime))
                {
                    GenericSoundSignal.Dispatch(GenericSoundData.GetInstance("Play_UI_Quest_Timer_Tick"));
                }

                // Stored after the comparison so that the next frame compares against this value.
                PreviousTimeUntilQuestUpdate = nextQuestTime;

                // RecentError swaps the countdown header for the server-error text, but the
                // countdown itself still shows.
                string timerHeader = LocalizationMapper.TranslateString(QuestProvider.RecentError ? "QUEST_SERVER_ERROR" : "NEXT_QUEST_HEADER");
                // Hours are unpadded, while minutes and seconds are two digits. For example, 1h 5m
                // 9s gives "1:05:09". Math.Abs keeps minutes and seconds unsigned for a negative
                // span, so only the hours part can carry a sign.
                string time = $"{nextQuestTime.Hours}:{Math.Abs(nextQuestTime.Minutes).ToString("D2")}:{Math.Abs(nextQuestTime.Seconds).ToString("D2")}";
                View.ActivePanels[numberOfSpecialPanels].PopulateAsTimerPanel(timerHeader, time);

                View.ActivePanels[numberOfSpecialPanels].Animator.enabled = false;
            }

            for (int i = numberOfSpecialPanels + 1; i < View.ActivePanels.Count; ++i)
            {
                View.ActivePanels[i].Animator.enabled = false;
            }
        }

        /// <summary>
        /// Always false before PreviousTimeUntilQuestUpdate has been set.
        /// </summary>
        private bool HasSecondsChanged(TimeSpan newTimeUntilQuestUpdate)
        {
            return PreviousTimeUntilQuestUpdate.HasValue &&
                   newTimeUntilQuestUpdate.Seconds != PreviousTimeUntilQuestUpdate.Value.Seconds;
        }

        /// <summary>
        /// The old id is read before its slot is emptied, so the provider is asked to refresh that
        /// quest. The empty slot then lets FindFirstEmptyPanelIndex place the next new quest there.
        /// Every panel loses its refresh button while the request is pending.
        /// </summary>
        private void RefreshPanel(int index)
        {
            string questId = VisibleQuestIds[index];
            VisibleQuestIds[index] = String.Empty;
            string refreshingQuestinHeader = LocalizationMapper.TranslateString("QUEST_REFRESHING");
            View.ActivePanels[index].PopulateAsRefreshing(refreshingQuestinHeader);
            View.ActivePanels[index].Animator.enabled = false;

            for (int i = 0; i < View.ActivePanels.Count; ++i)
            {
                View.ActivePanels[i].SetRefreshable(false);
            }
            QuestProvider.RefreshQuest(questId);
        }

        /// <summary>
        /// When every slot already holds a quest id, the new quest is not shown on this screen.
        /// </summary>
        private void ShowQuestAsNew(string questId)
        {
            int firstEmptyIndex = FindFirstEmptyPanelIndex();

            if (firstEmptyIndex >= 0)
            {
                SetPanelToEnter(firstEmptyIndex, questId);
            }
        }

        /// <summary>
        /// null counts as empty here, too. Returns -1 when all slots are filled.
        /// </summary>
        private int FindFirstEmptyPanelIndex()
        {
            for (int i = 0; i < VisibleQuestIds.Count; ++i)
            {
                if (string.IsNullOrEmpty(VisibleQuestIds[i]))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Claims the slot, starts the swipe, marks the quest Active and persists it, then
        /// announces the availability change. The panel's contents are filled later, when the panel
        /// raises OnPanelUpdatedSignal and UpdateIncomingPanel runs.
        /// </summary>
        private void SetPanelToEnter(int index, string questId)
        {
            if (index < 0 || index >= View.ActivePanels.Count)
            {
                return;
            }

            VisibleQuestIds[index] = questId;

            // Looks the panel up through PanelViews rather than ActivePanels. A null result is
            // handled by TriggerSwipeAnimation.
            QuestPanelView panelView = View.PanelViews[index].GetComponentInChildren<QuestPanelView>();
            TriggerSwipeAnimation(panelView);
            QuestProgressProvider.SetQuestProgressionState(questId, ProgressionState.Active);
            QuestProgressProvider.PersistPlayerProgress();
            QuestAvailabilityUpdatedSignal.Dispatch();
        }

        /// <summary>
        /// The animator is re-enabled first because Update and RefreshPanel disable it on some
        /// panels. Otherwise the swipe trigger would not play.
        /// </summary>
        private void TriggerSwipeAnimation(QuestPanelView panelView)
        {
            if (panelView == null)
            {
                return;
            }

            panelView.Animator.enabled = true;
            panelView.Animator.SetTrigger(SwipeParameter.Id);
            panelView.StateMachineBehaviourListener.RegisterEnterAction(AnimatorTags.Complete.Id, OnSwipeFinished);
        }

        /// <summary>
        /// Reads the id from VisibleQuestIds at the time the panel signals. An empty id there ends
        /// in a logged error and an empty panel through SetPanelData.
        /// </summary>
        public void UpdateIncomingPanel(int index)
        {
            string questId = VisibleQuestIds[index];
            SetPanelData(questId, View.ActivePanels[index], QuestProvider.CanRefresh(questId));
        }

        private void OnSwipeFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {

        }

        /// <summary>
        /// Reuses the injected Screen object, replacing its prefab list with the single SKU screen
        /// path before overlaying it.
        /// </summary>
        private void OnSkuButtonPressed()
        {
            Screen.PrefabPaths.Clear();
            Screen.PrefabPaths.Add("Prefabs/UI/QuestFeaturedSkuScreen");
            Screen.Name = "QuestFeaturedSkuScreen";
            ScreenLoader.OverlayScreenAsync(Screen);
        }

        private void OnBackButtonPressed()
        {
            // The screen is popped first, and then the game-over flow is told an extra screen
            // closed.
            ScreenLoader.PopScreen();
            NotifyGameOverFlowCoordinatorExtraScreenClosedSignal.Dispatch();
        }

        /// <summary>
        /// The online prompt is hidden first. SetPanelData turns it back on if any shown quest is
        /// awaiting turn-in.
        /// </summary>
        private void PopulatePanels()
        {
            View.SetOnlinePromptActive(false);

            for (int i = 0; i < View.ActivePanels.Count; ++i)
            {
                List<string> questIds = ClientQuestHolder.GetActiveNonHeroQuests();

                if (i < questIds.Count)
                {
                    string questId = questIds[i];
                    VisibleQuestIds[i] = questId;
                    // A quest still in Locked state counts as new. Its panel starts empty and then
                    // swipes in, which also moves the quest to Active.
                    bool isNewQuest = QuestProgressProvider.GetPlayerQuestProgressionState(questId) == ProgressionState.Locked;

                    // new quests show up as empty until the enter animation is run
                    if (isNewQuest)
                    {
                        SetEmptyPanel(View.ActivePanels[i]);
                        SetPanelToEnter(i, questId);
                    }
                    else
                    {
                        SetPanelData(questId, View.ActivePanels[i], QuestProvider.CanRefresh(questId));
                    }
                }
                else
                {
                    VisibleQuestIds[i] = string.Empty;
                    SetEmptyPanel(View.ActivePanels[i]);
                }
            }
        }

        /// <summary>
        /// A quest whose updated state is Completed is pending turn-in. It shows the online prompt
        /// and cannot be refreshed, whatever the caller passed.
        /// </summary>
        private void SetPanelData(string questId, QuestPanelView panel, bool refreshable)
        {
            if (string.IsNullOrEmpty(questId))
            {
                ChannelLogger.LogError("QUESTS", "Passing in empty questId through the system!");
                SetEmptyPanel(panel);
                return;
            }

            var progressionState = QuestProgressUtils.GetUpdatedProgressionState(questId);
            bool isPendingTurnIn = progressionState == ProgressionState.Completed;

            if (!isPendingTurnIn)
            {
                SetPanelForQuest(questId, panel, refreshable);
            }
            else
            {
                View.SetOnlinePromptActive(true);
                SetPanelForQuest(questId, panel, false);
            }
        }

        private void SetEmptyPanel(QuestPanelView panel)
        {
            panel.SetRefreshable(false);
            panel.PopulateAsEmpty();
        }

        /// <summary>
        /// Builds the panel data from the quest's config, with translated title and description,
        /// plus the provider's reward and the current progress against the total goal.
        /// </summary>
        private void SetPanelForQuest(string questId, QuestPanelView panel, bool refreshable)
        {
            QuestConfig questConfig = QuestDataService.GetQuest(questId);
            string description = LocalizationMapper.TranslateString(questConfig.Description);
            string title = LocalizationMapper.TranslateString(questConfig.Title);
            panel.SetRefreshable(refreshable);
            panel.PopulateData(new QuestPanelView.DataArgs
            {
                Title = title,
                Description = description,
                RewardTiers = questConfig.RewardTiers,
                Faction = questConfig.RelevantFactions,
                Reward = QuestProvider.GetQuestReward(questId),
                Progress = QuestProgressUtils.GetTotalQuestProgress(questId),
                Goal = QuestDefinitionUtils.GetTotalQuestGoal(questId),
            });
        }

        /// <summary>
        /// Also used at registration to open on the regular quest tab. Any locked-item toast is
        /// cancelled when tabs switch.
        /// </summary>
        private void EnableQuestPanel()
        {
            View.EnableQuestPanel(true);
            CancelLockedToastSignal.Dispatch();
        }

        /// <summary>
        /// Guarded by the toggle, so taps cannot open the hero quest panel when hero quests are
        /// off.
        /// </summary>
        private void EnableHeroQuestPanel()
        {
            if (!IsHeroQuestEnabled)
            {
                return;
            }

            CancelLockedToastSignal.Dispatch();
            View.EnableQuestPanel(false);
        }
    }
}
