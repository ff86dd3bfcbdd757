/*
 * Shows the details of one quest step: title, description and a progress bar from the quest args,
 * plus the step number and step icon from the optional hero args. Setup applies the quest args
 * first, then the hero args. When the hero args are null, the step number label, banner and image
 * keep their previous state. The serialized tween timings and the RewardGroupView reference are
 * held here for use by other code.
 */
using System;
using JetBrains.Annotations;
using BravoNor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests.HeroQuest
{
    public class QuestStepInfoView : MonoBehaviour
    {
        [SerializeField]
        public HeroesProgressBar HeroesProgressBar;

        [SerializeField]
        public TextMeshProUGUI TitleLabel;

        [SerializeField]
        public TextMeshProUGUI DescriptionLabel;

        [SerializeField]
        public TextMeshProUGUI StepNumberLabel;

        [SerializeField]
        public Image QuestStepImage;

        [SerializeField]
        public GameObject QuestStepBanner;

        [SerializeField]
        public GameObject RewardGroupViewHolder;

        [SerializeField]
        public float ProgressTweenTime = 0.5f;

        [SerializeField]
        public LeanTweenType ProgressTweenType = LeanTweenType.easeInOutQuad;

        [SerializeField]
        public float CollectTweenTime = 0.25f;

        [SerializeField]
        public float CollectFadeTime = 0.15f;

        [SerializeField]
        public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;

        [SerializeField]
        public float DelayBetweenMultipleRewards = 0.4f;

        [NonSerialized]
        public QuestPanelRewardGroupView RewardGroupView;

        public void Setup([CanBeNull] HeroQuestPanelView.PanelDataArgs heroQuestPanelDataArgs, [NotNull] QuestPanelView.DataArgs questPanelDataArgs)
        {
            SetupQuestPanelDataArgs(questPanelDataArgs);
            SetupHeroQuestPanelDataArgs(heroQuestPanelDataArgs);
        }

        private void SetupQuestPanelDataArgs([NotNull] QuestPanelView.DataArgs questPanelDataArgs)
        {
            UIUtilities.SetTextDisableIfEmpty(TitleLabel, questPanelDataArgs.Title);
            UIUtilities.SetTextDisableIfEmpty(DescriptionLabel, questPanelDataArgs.Description);
            // Progress and Goal are passed straight from the args. For example, a quest with
            // progress 2 and goal 5 gives the bar those two values.
            HeroesProgressBar.SetProgress(questPanelDataArgs.Progress, questPanelDataArgs.Goal);
        }

        private void SetupHeroQuestPanelDataArgs([CanBeNull] HeroQuestPanelView.PanelDataArgs heroQuestPanelDataArgs)
        {
            if (heroQuestPanelDataArgs == null)
            {
                return;
            }

            // Shows the zero-based chain index plus one as the step number, and the banner follows the
            // label's visibility.
            UIUtilities.SetTextDisableIfEmpty(StepNumberLabel, QuestStepBanner, (heroQuestPanelDataArgs.CurrentQuestIndex + 1).ToString());
            // A null StepInfoIcon also hides the image object, so no empty image is shown.
            QuestStepImage.overrideSprite = heroQuestPanelDataArgs.StepInfoIcon;
            QuestStepImage.gameObject.SetActive(heroQuestPanelDataArgs.StepInfoIcon != null);
        }
    }
}
