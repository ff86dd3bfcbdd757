/*
 * Lays out the reward area of a quest panel: either one card shown through a card frame, or reward
 * icons split between a top and a bottom row. Init stores the panel config, quest data and card
 * controller. It hides the collect button and card holder, forwards collect taps to
 * CollectButtonPressedSignal and then calls Setup. Setup first destroys whatever it built earlier,
 * then tries the card path, and builds icons only when no card view was made. SetCollectable and
 * OnCardInspectionPanel act on whatever Setup last built.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    public class QuestPanelRewardGroupView : MonoBehaviour
    {
        [Header("Reward Panel")] [SerializeField]
        public RectTransform TopGroup;

        [SerializeField] public RectTransform BottomGroup;

        [SerializeField] public HeroesButton CollectButton;

        [SerializeField] [Header("Card View")] public RectTransform CardViewHolder;

        /// <summary>
        /// Filled by CreateRewardIcons in reward order, so entry i matches RewardTiers[i].
        /// NonSerialized keeps Unity from serializing it.
        /// </summary>
        [NonSerialized] public readonly List<QuestPanelRewardIconView> RewardIconViews = new List<QuestPanelRewardIconView>();

        /// <summary>
        /// Icons with an index below this value go to TopGroup and the rest go to BottomGroup. With
        /// 2 columns and three rewards, icons 0 and 1 sit on top and icon 2 sits below.
        /// </summary>
        [SerializeField] public int NumberOfColumns = 2;

        [SerializeField] [Header("Tween Values")]
        public float CollectTweenTime = 0.25f;

        [SerializeField] public float CollectFadeTime = 0.15f;
        [SerializeField] public LeanTweenType CollectTweenType = LeanTweenType.easeOutQuad;

        public Signal CollectButtonPressedSignal = new Signal();

        [SerializeField] public float DelayBetweenMultipleRewards = 0.4f;

        /// <summary>
        /// -1 means there is no card reward, and OnCardInspectionPanel does nothing while it holds
        /// that value.
        /// </summary>
        private int CardId = -1;

        private QuestPanelConfig Config;

        private QuestRewardCardViewController CardViewController;

        private CollectionCardFrameView CardRewardView;
        
        private QuestPanelView.DataArgs QuestPanelDataArgs;

        public void Init(QuestPanelConfig config, [NotNull] QuestPanelView.DataArgs args, QuestRewardCardViewController cardViewController)
        {
            Config = config;
            QuestPanelDataArgs = args;
            CardViewController = cardViewController;
            CollectButton.gameObject.SetActive(false);
            CardViewHolder.gameObject.SetActive(false);

            CollectButton.TapSignal.AddListener(CollectButtonPressedSignal.Dispatch);

            Setup();
        }
        
        public void Setup()
        {
            var numberOfAwards = QuestPanelDataArgs.RewardTiers.Count;
            
            // Runs before the card check, so a card or icons left from an earlier Setup are
            // removed whichever path follows.
            DestroyExistingIconViews();
            
            SetupCardReward(QuestPanelDataArgs);
            // A card reward replaces the icon rows: the top group is hidden and no icons are
            // created.
            if (CardRewardView != null)
            {
                TopGroup.gameObject.SetActive(false);
                return;
            }
            TopGroup.gameObject.SetActive(true);
            
            CreateRewardIcons(numberOfAwards);

            // The type list is read by the same index as the icons, giving one reward string per
            // tier.
            var rewardTypes = QuestRewardUtils.GetRewardTypes(QuestPanelDataArgs.Reward, numberOfAwards);
            for (int i = 0; i < numberOfAwards; i++)
            {
                var icon = RewardIconViews[i];
                UIUtilities.SetTextDisableIfEmpty(icon.RewardText, QuestRewardUtils.GetRewardString(QuestPanelDataArgs.Reward, rewardTypes[i]));
                SetRewardIcon(QuestPanelDataArgs.RewardTiers[i], icon.RewardIcon);
                
            }
        }

        public void SetCollectable(bool canCollect)
        {
            if (CollectButton != null)
            {
                CollectButton.gameObject.SetActive(canCollect);
            }

            // Passing false hides the button but does not undo animations already triggered.
            if (canCollect == true)
            {
                foreach (var rewardIconView in RewardIconViews)
                {
                    rewardIconView.PlayReadyToCollectAnimation();
                }
            }
        }
        
        private void SetRewardIcon(int rewardTier, Image rewardIcon)
        {
            // A tier outside RewardLevelIcons leaves the icon's sprite as it was. A valid tier
            // also activates this group's own GameObject.
            if (rewardTier >= 0 && rewardTier < Config.RewardLevelIcons.Count)
            {
                rewardIcon.overrideSprite = Config.RewardLevelIcons[rewardTier];
                gameObject.SetActive(true);
            }
        }
        
        private void CreateRewardIcons(int numberOfRewards)
        {
            for (int i = 0; i < numberOfRewards; i++)
            {
                RewardIconViews.Add(CreateRewardIconView(i));
            }

            // With two columns, a single reward leaves the bottom group hidden, while three
            // rewards show it.
            BottomGroup.gameObject.SetActive(numberOfRewards >= NumberOfColumns);
        }
        
        private QuestPanelRewardIconView CreateRewardIconView(int index)
        {
            return CreateRewardIconView(Config.RewardTemplate, index).GetComponent<QuestPanelRewardIconView>();
        }

        private CollectionCardFrameView CreateCardRewardIconView()
        {
            var questReward = Instantiate(Config.CardViewRewardPrefab);
            if (questReward == null)
            {
                return null;
            }

            CardViewHolder.gameObject.SetActive(true);
            questReward.transform.SetParent(CardViewHolder.transform, false);
            // As the first sibling, the card is drawn beneath the holder's other UI children.
            questReward.transform.SetAsFirstSibling();
            return questReward.GetComponent<CollectionCardFrameView>();
        }
        
        private MonoBehaviour CreateRewardIconView(MonoBehaviour prefab, int index)
        {
            var rewardObject = Instantiate(prefab);
            rewardObject.transform.SetParent(index < NumberOfColumns ? TopGroup : BottomGroup, false);
            return rewardObject;
        }
        
        private void SetupCardReward(QuestPanelView.DataArgs dataArgs)
        {
            var reward = dataArgs.Reward;
            if (reward is null)
            {
                return;
            }

            // A null cardId becomes the -1 sentinel. A reward with cardId 42 builds a card view
            // for card 42, and Setup then skips the icons.
            CardId = reward.cardId ?? -1;
            if (CardId == -1)
            {
                return;
            }

            CardRewardView = CreateCardRewardIconView();
            // Stat and marker parts are hidden before the controller applies the card's data.
            CleanupCardView(CardRewardView);
            CardViewController.SetupCardView(CardRewardView, CardId);
        }

        public void OnCardInspectionPanel()
        {
            if (CardId == -1 || CardViewController == null)
            {
                return;
            }

            CardViewController.ShowCardInspection(CardId);
        }

        private void DestroyExistingIconViews()
        {
            // Checks both the view and its GameObject, since Unity's == override reports destroyed
            // objects as null.
            if (CardRewardView != null && CardRewardView.gameObject != null)
            {
                Destroy(CardRewardView.gameObject);
                CardRewardView = null;
            }

            foreach (var view in RewardIconViews)
            {
                // Entries whose objects were already destroyed compare equal to null under Unity's
                // == and are skipped.
                if (view == null)
                {
                    continue;
                }

                Destroy(view.gameObject);
            }

            // Unity defers Destroy to the end of the frame, so the list is emptied right away and
            // the icons created next start again at index 0.
            RewardIconViews.Clear();
        }

        private static void CleanupCardView(CollectionCardFrameView view)
        {
            // Hides the health, attack, count, new marker and cost parts, so none of them appear
            // on the reward card.
            DisableGameObject(view.HealthRootGameObject);
            DisableGameObject(view.AttackRootGameObject);
            DisableGameObject(view.CountRootGameObject);
            DisableGameObject(view.NewMarkerRootGameObject);
            DisableGameObject(view.SunCostRootGameObject);
        }
        
        private static void DisableGameObject(GameObject go)
        {
            go.SetActive(false);
        }
    }
}
