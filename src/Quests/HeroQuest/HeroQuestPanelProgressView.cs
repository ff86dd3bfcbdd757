/*
 * The hero quest panel variant that adds a chain progress row, a hero overview text and a "new"
 * badge to the base hero panel. SetData applies the hero data through SetPanelData and then uses
 * the optional quest args to decide whether the badge shows. The badge state also drives IsNew and
 * CompareTo, which is how the sorter and comparisons see this panel as new.
 */
using System;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    public class HeroQuestPanelProgressView : HeroQuestPanelView, IComparable<HeroQuestPanelProgressView>
    {
        [Header("Quest Details")]
        [SerializeField]
        public HeroQuestProgressButtonPanel ButtonPanel;

        [SerializeField]
        public QuestStepInfoView StepInfoView;

        [SerializeField]
        public TextMeshProUGUI HeroTextOverview;

        [Header("New Icon")]
        [SerializeField]
        public GameObject NewIcon;

        [SerializeField]
        public TextMeshProUGUI NewIconLabel;

        [NonSerialized]
        public QuestPanelConfig PanelConfig;

        /// <summary>
        /// The value comes from the badge flag set in SetData, not from the base class, which
        /// always returns false.
        /// </summary>
        public override bool IsNew
        {
            get
            {
                return IsNewIconEnabled;
            }
        }

        private bool IsNewIconEnabled;


        /// <summary>
        /// Pass null for questPanelDataArgs to hide the badge. In that case IsNewIconEnabled is not
        /// written.
        /// </summary>
        public void SetData([NotNull] HeroQuestPanelView.PanelDataArgs args, [CanBeNull] QuestPanelView.DataArgs questPanelDataArgs)
        {
            SetPanelData(args);

            if (questPanelDataArgs == null)
            {
                NewIcon.gameObject.SetActive(value: false);
                return;
            }

            IsNewIconEnabled = questPanelDataArgs.IsNewQuest;
            NewIcon.gameObject.SetActive(IsNewIconEnabled);
        }

        /// <summary>
        /// Calls base first so Data and CurrentQuestIndex are stored before the overview text and
        /// button panel counts are applied.
        /// </summary>
        public override void SetPanelData(HeroQuestPanelView.PanelDataArgs args)
        {
            base.SetPanelData(args);

            if (HeroTextOverview != null)
            {
                HeroTextOverview.text = args.HeroOverviewDescription;
            }

            SetQuestChainProgress(args.CurrentQuestIndex, args.QuestChainTotalNumQuests);
        }

        /// <summary>
        /// This only records the counts on ButtonPanel. Buttons are built later by the panel's
        /// parameterless PopulatePanel.
        /// </summary>
        public void SetQuestChainProgress(int numQuestsComplete, int totalQuests)
        {
            ButtonPanel.PopulatePanel(totalQuests, numQuestsComplete);
        }

        /// <summary>
        /// bool.CompareTo puts false before true, so panels without the badge sort ahead of panels
        /// with it.
        /// </summary>
        public int CompareTo(HeroQuestPanelProgressView other)
        {
            return IsNewIconEnabled.CompareTo(other.IsNewIconEnabled);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            if (HeroTextOverview != null)
            {
                HeroTextOverview.text = HeroTextOverview.text;
            }

            if (NewIconLabel != null)
            {
                NewIconLabel.text = NewIconLabel.text;
            }
        }
    }
}
