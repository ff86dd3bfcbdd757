/*
 * Quest screen view. It raises back, reminder and SKU presses as signals, creates one quest panel
 * per configured controller, and switches between the regular and hero quest panels and the
 * go-online prompt. ActivePanels is allocated in Awake and filled only by CreateViews, so it stays
 * empty until the mediator calls that method.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestScreenView : View
    {
        public readonly Signal BackButtonPressedSignal = new Signal();

        public readonly Signal ReminderButtonPressedSignal = new Signal();

        public readonly Signal SkuButtonPressedSignal = new Signal();

        public GameObject QuestPanel;
        public GameObject HeroQuestPanel;
        public HeroesButton QuestButton;
        public HeroesButton HeroQuestButton;

        public List<QuestPanelQuestScreenController> PanelViews;
        /// <summary>
        /// Index-aligned with PanelViews. Each panel's Index is set to its position.
        /// </summary>
        public List<QuestPanelView> ActivePanels { get; private set; }

        public GameObject GoOnlinePrompt;


        protected override void Awake()
        {
            base.Awake();
            // PanelViews must already be assigned when Awake runs. Its count sets the list's
            // capacity.
            ActivePanels = new List<QuestPanelView>(PanelViews.Count);
        }

        public void OnBackButtonPressed()
        {
            BackButtonPressedSignal.Dispatch();
        }

        public void OnReminderButtonPressed()
        {
            ReminderButtonPressedSignal.Dispatch();
        }

        public void OnSkuButtonPressed()
        {
            SkuButtonPressedSignal.Dispatch();
        }

        /// <summary>
        /// Each call appends to ActivePanels without clearing it, so it is meant to run once per
        /// view.
        /// </summary>
        public void CreateViews(QuestPanelFactory factory, ResourceLoader resourceLoader)
        {
            for (int i = 0; i < PanelViews.Count; ++i)
            {
                QuestPanelQuestScreenController controller = PanelViews[i];
                QuestPanelView questPanelView = factory.Create(controller.HolderGameObject);
                controller.QuestPanel = questPanelView;
                questPanelView.Index = i;
                questPanelView.SetRuntimeAnimator(resourceLoader);
                ActivePanels.Add(questPanelView);
            }
        }

        public void SetOnlinePromptActive(bool isActive)
        {
            GoOnlinePrompt.SetActive(isActive);
        }

        /// <summary>
        /// The two panels are always set to opposite states. true shows the regular quest panel,
        /// and false shows the hero quest panel.
        /// </summary>
        public void EnableQuestPanel(bool isPanelEnabled)
        {
            QuestPanel.SetActive(isPanelEnabled);
            HeroQuestPanel.SetActive(!isPanelEnabled);
        }
    }
}
