/*
 * Drives one quest slot: it shows either an active quest or a placeholder. An active quest gets a
 * title, description, reward icons, progress bar and faction background; a placeholder covers
 * refreshing, empty or timer states. SetConfig must run first, because icon creation, reward
 * sprites and backgrounds all read Config. PopulateData rebuilds the reward icons and progress for
 * a quest. The PopulateAs methods blank the texts, switch to the coming-soon background and toggle
 * the timer elements. The refresh and update signals carry Index so listeners can tell which panel
 * sent them.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelView : View
    {
        public Image BackgroundImage;
        public GameObject RefreshButton;
        public GameObject CollectButton;

        [Header("Details")] 
        public TextMeshProUGUI TitleText;
        public TextMeshProUGUI DescriptionText;
        public GameObject NewMarker;

        [Header("Reward Panel")] 
        public GameObject RewardPanel;
        public RectTransform RewardGrid;

        [Header("Progress Panel")] 
        public GameObject TimerPanel;
        public TextMeshProUGUI TimeLeftText;
        public TextMeshProUGUI TimerTitle;
        public GameObject ProgressPanel;
        public TextMeshProUGUI ProgressText;
        public RectTransform ProgressBarTransform;

        [Header("Quest Step")] 
        public GameObject QuestStepPanel;
        public Image QuestStepImage;
        public TextMeshProUGUI QuestStepIndexText;

        /// <summary>
        /// Rebuilt on every PopulateData; ResizeGrid reads its count to decide whether to scale the
        /// grid cells.
        /// </summary>
        [NonSerialized] public readonly List<QuestPanelRewardIconView> RewardIconViews = new List<QuestPanelRewardIconView>();
        public Signal<int> RefreshButtonPressedSignal = new Signal<int>();
        public Signal CollectButtonPressedSignal = new Signal();

        /// <summary>
        /// Sent with the refresh and update signals to identify this panel.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Hidden by SetConfig and by the PopulateAs methods; null entries are skipped.
        /// </summary>
        public List<GameObject> ActiveElements;
        /// <summary>
        /// Toggled by the PopulateAs methods, and only when TimerPanel is assigned.
        /// </summary>
        public List<GameObject> TimerDisplayElements;

        private QuestPanelConfig Config;

        /// <summary>
        /// Set only by the integer progress path; the public float SetProgress overload leaves them
        /// unchanged.
        /// </summary>
        [NonSerialized] public int GoalProgress;
        [NonSerialized] public int GoalTotal;
        [HideInInspector] public Animator Animator;
        [HideInInspector] public StateMachineBehaviourListener StateMachineBehaviourListener;

        [Header("Quest Progression")] 
        [SerializeField] public float ProgressTweenTime = 0.5f;
        [SerializeField] public LeanTweenType ProgressTweenType = LeanTweenType.easeInOutQuad;

        [PrefabPath(typeof(RuntimeAnimatorController))]
        public string AnimationControllerPath;

        [SerializeField] public float CollectTweenTime = 0.25f;
        [SerializeField] public float CollectFadeTime = 0.15f;
        [SerializeField] public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;

        [SerializeField] public float DelayBetweenMultipleRewards = 0.4f;

        public readonly Signal<int> OnPanelUpdatedSignal = new Signal<int>();

        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            StateMachineBehaviourListener = GetComponent<StateMachineBehaviourListener>();
            // The listener is used without a null check, so that component must sit on the same
            // GameObject as this view.
            StateMachineBehaviourListener.SetAnimator(Animator);
        }

        public void SetRuntimeAnimator(ResourceLoader resourceLoader)
        {
            // AnimationControllerPath is a resource path, and the loaded controller replaces
            // whatever controller the Animator had.
            var controller = resourceLoader.LoadResource<RuntimeAnimatorController>(AnimationControllerPath);
            Animator.runtimeAnimatorController = controller;
        }

        public void UpdatePanel()
        {
            OnPanelUpdatedSignal.Dispatch(Index);
        }

        internal void SetConfig(QuestPanelConfig config)
        {
            Config = config;
            DisableActiveObjects();
        }
        
        private void ResizeGrid(float resizeValue)
        {
            GridLayoutGroup layoutGroup = RewardGrid.GetComponent<GridLayoutGroup>();
            Vector2 prevSize = layoutGroup.cellSize;
            int numAwards = RewardIconViews.Count;

            // If there's multiple awards, resize them to fit
            if (numAwards > 1)
            {
                // Cells are scaled only while more than one icon exists. PopulateData halves them
                // after building icons, and DestroyExistingIconViews doubles them before removing
                // icons. For example, 100x100 cells become 50x50 for three rewards and return to
                // 100x100 when those three are destroyed.
                RewardGrid.GetComponent<GridLayoutGroup>().cellSize = new Vector2(prevSize.x * resizeValue, prevSize.y * resizeValue);
            }
        }
        
        public void PopulateData(DataArgs args)
        {
            BackgroundImage.gameObject.SetActive(true);
            
            // Populate generic information
            SetText(TitleText, args.Title);
            SetText(DescriptionText, args.Description);
            var numberOfAwards = args.RewardTiers.Count;
            
            // Old icons are removed before new ones are built, since ResizeGrid counts the list
            // and CreateRewardIcons appends to it.
            DestroyExistingIconViews();
            
            CreateRewardIcons(numberOfAwards);

            // GetRewardTypes is asked for one type per tier, and the loop pairs entry i with icon
            // i and RewardTiers[i].
            var rewardTypes = QuestRewardUtils.GetRewardTypes(args.Reward, numberOfAwards);
            for (int i = 0; i < numberOfAwards; i++)
            {
                var icon = RewardIconViews[i];
                SetText(icon.RewardText, QuestRewardUtils.GetRewardString(args.Reward, rewardTypes[i]));
                SetRewardIcon(args.RewardTiers[i], icon.RewardIcon);
            }

            // A freshly populated panel starts uncollectable, with the collect button hidden until
            // SetCollectable(true) is called.
            SetCollectable(false);

            // Both arguments are ints, so this call resolves to the private int overload, which
            // also records GoalProgress and GoalTotal.
            SetProgress(args.Progress, args.Goal);

            // Set Cosmetics
            SetBackgroundImage(args);
            SetNewMarker(args.IsNewQuest);
            // Runs last, once the new icons exist, so the halving matches the current icon count.
            ResizeGrid(0.5f);

        }

        private void CreateRewardIcons(int numberOfRewards)
        {
            for (int i = 0; i < numberOfRewards; i++)
            {
                RewardIconViews.Add(CreateRewardIconView());
            }
        }

        private void DestroyExistingIconViews()
        {
            // Applied while the old icons are still counted, undoing the halving that PopulateData
            // made for them.
            ResizeGrid(2);
            
            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                Destroy(RewardIconViews[i].gameObject);
            }

            RewardIconViews.Clear();
        }

        private QuestPanelRewardIconView CreateRewardIconView()
        {
            QuestPanelRewardIconView view = Instantiate(Config.RewardTemplate);
            view.transform.SetParent(RewardGrid, false);

            return view.GetComponent<QuestPanelRewardIconView>();
        }

        private void SetBackgroundImage(DataArgs args)
        {
            // Any faction other than these three keeps whatever sprite the background last had,
            // such as the coming-soon image.
            switch (args.Faction)
            {
                case FactionType.Plants:
                    BackgroundImage.sprite = Config.PlantBackground;
                    break;
                case FactionType.Zombies:
                    BackgroundImage.sprite = Config.ZombieBackground;
                    break;
                case FactionType.Coop:
                    BackgroundImage.sprite = Config.CoopBackground;
                    break;
            }
        }

        public void OnRefreshButtonPressed()
        {
            RefreshButtonPressedSignal.Dispatch(Index);
        }

        /// <summary>
        /// OnCollectButtonPressed and HandleCollectButtonTapped dispatch the same signal.
        /// </summary>
        public void OnCollectButtonPressed()
        {
            CollectButtonPressedSignal.Dispatch();
        }

        private void SetRewardIcon(int rewardTier, Image rewardIcon)
        {
            // An out-of-range tier leaves the icon unchanged and does not activate RewardPanel.
            if (rewardTier >= 0 && rewardTier < Config.RewardLevelIcons.Count)
            {
                rewardIcon.overrideSprite = Config.RewardLevelIcons[rewardTier];
                
                if (RewardPanel != null)
                {
                    RewardPanel.gameObject.SetActive(true);
                }
            }
        }

        [Serializable]
        public class DataArgs
        {
            public string Title;
            public string Description;
            public FactionType Faction;
            public List<int> RewardTiers;
            public QuestReward Reward;
            public int Progress;
            public int Goal;
            public bool IsNewQuest;
        }

        public void SetRefreshable(bool canRefresh)
        {
            RefreshButton.SetActive(canRefresh);
        }

        public void SetNewMarker(bool showNewMarker)
        {
            NewMarker.SetActive(showNewMarker);
        }

        public void SetCollectable(bool canCollect)
        {
            if (CollectButton != null)
            {
                CollectButton.SetActive(canCollect);
            }

            // Only the true case triggers each icon's ready animation; false merely hides the
            // collect button.
            if (canCollect == true)
            {
                foreach (var rewardIconView in RewardIconViews)
                {
                    rewardIconView.PlayReadyToCollectAnimation();
                }
            }
        }

        public void HandleCollectButtonTapped()
        {
            CollectButtonPressedSignal.Dispatch();
        }

        /// <summary>
        /// Same as refreshing with an empty title, which SetText turns into a hidden title object.
        /// </summary>
        public void PopulateAsEmpty()
        {
            PopulateAsRefreshing(string.Empty);
        }

        /// <summary>
        /// Shows the title, blanks the description, reward and progress texts, and hides the timer
        /// elements; the reward icons themselves stay in place.
        /// </summary>
        public void PopulateAsRefreshing(string title)
        {
            DisableActiveObjects();
            BackgroundImage.sprite = Config.ComingSoonBackground;

            SetText(TitleText, title);
            SetText(DescriptionText, string.Empty);
            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                SetText(RewardIconViews[i].RewardText, string.Empty);
            }
            SetText(ProgressText, string.Empty);

            if (TimerPanel != null)
            {
                EnableTimerObjects(false);
            }
        }

        /// <summary>
        /// Unlike PopulateAsRefreshing, this clears the main title and puts the title into
        /// TimerTitle beside the time string, with the timer elements shown.
        /// </summary>
        public void PopulateAsTimerPanel(string title, string timeString)
        {
            DisableActiveObjects();
            BackgroundImage.sprite = Config.ComingSoonBackground;

            SetText(TitleText, string.Empty);
            SetText(DescriptionText, string.Empty);
            for (int i = 0; i < RewardIconViews.Count; i++)
            {
                SetText(RewardIconViews[i].RewardText, string.Empty);
            }
            SetText(ProgressText, string.Empty);

            if (TimerPanel != null)
            {
                EnableTimerObjects(true);
                SetText(TimerTitle, title);
                SetText(TimeLeftText, timeString);
            }
        }

        private void DisableActiveObjects()
        {
            foreach (var activeElement in ActiveElements)
            {
                if (activeElement == null)
                {
                    continue;
                }

                activeElement.SetActive(false);
            }
        }

        private void EnableTimerObjects(bool active)
        {
            foreach (var timerDisplayElement in TimerDisplayElements)
            {
                if (timerDisplayElement != null)
                {
                    timerDisplayElement.SetActive(active);
                }
            }
        }

        private void SetText(TextMeshProUGUI textComponent, string text)
        {
            textComponent.text = text;
            // Null or empty text hides the whole text object instead of leaving an empty label.
            textComponent.gameObject.SetActive(!string.IsNullOrEmpty(text));
        }

        public void SetProgress(float progress, int total)
        {
            // The text shows whole units while the bar keeps the fraction: 2.7 of 5 reads "2 / 5"
            // with the bar at 0.54.
            var floorProgress = Mathf.FloorToInt(progress);
            SetProgressText(floorProgress, total);
            SetProgressBar(progress / total, total);
        }

        private void SetProgress(int progress, int total)
        {
            SetProgressText(progress, total);
            SetProgressBar(progress, total);
        }

        private void SetProgressBar(int progress, int total)
        {
            GoalProgress = progress;
            GoalTotal = total;
            // Casting before dividing avoids integer division: 3 of 4 gives 0.75 rather than 0.
            SetProgressBar((float) progress / total, total);
        }

        private void SetProgressBar(float progressPct, int total)
        {
            // Only the upper end is clamped, so progress past the goal shows a full bar: 7 of 5
            // gives 1.4, which is reduced to 1.
            if (progressPct > 1)
            {
                progressPct = 1;
            }
            
            // A goal of zero or less hides the progress panel.
            ProgressPanel.gameObject.SetActive(total > 0);
            // The bar's right edge is placed at progressPct of its parent's width through
            // anchorMax.x, and the vertical anchor is kept.
            ProgressBarTransform.anchorMax = new Vector2(progressPct, ProgressBarTransform.anchorMax.y);
        }

        private void SetProgressText(int progress, int total)
        {
            // With a non-negative goal, the shown count stays between zero and the goal: 7 of 5
            // reads "5 / 5".
            progress = Mathf.Clamp(progress, 0, total);
            SetText(ProgressText, $"{progress} / {total}");
        }
    }
}
