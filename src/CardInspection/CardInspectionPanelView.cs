/*
 * Panel view for inspecting one card. It holds references set in the Inspector, setters that fill
 * in the text, stats, colors, rarity and owned count, and helpers that fire the frame animator's
 * triggers. It never looks up card data itself: changes go out through signals, and
 * CardInspectionPanelViewMediator listens to InspectedCardChangedSignal and PanelFocusSetSignal
 * and then calls the setters. AttachCard stores the built card and ClearAttachedCard forgets it.
 * When the animator leaves the hide state, HiddenSignal fires.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.HeroSelect;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.CardInspection
{
    public class CardInspectionPanelView : View, RewardInspectionView
    {
        public Transform CardPreviewPositionFighter;
        public Transform CardPreviewPositionNonFighter;
        public AssetLoadingSpinnerView AssetLoadingSpinnerView;

        public Animator FrameAnimator;

        public GameObject CardNamePositionDefault;
        public GameObject CardNamePositionNoDescription;

        public TextMeshProUGUI CardNameLabelUI;

        public CardDescriptionType DescriptionType;
        public TaggedTextWithTappableLinkView TappableTaggedTextView;

        public TextMeshProUGUI CardFlavorTextLabelUI;

        public CardInspectionSunCostView SunCostView;
        public CardInspectionColorView LeftCardColorSpriteView;
        public CardInspectionColorView RightCardColorSpriteView;
        public CardInspectionStatView HealthView;
        public CardInspectionStatView AttackView;
        public CardInspectionRarityView RarityView;

        public GameObject CardDescriptionHolder;
        public TextMeshProUGUI CardSubtypesLabelUI;
        public string SubTypeFormatString;

        public GameObject CardCountView;
        public TextMeshProUGUI CardCountLabel;

        public CardFrameIconSprites IconSprites;

        /// <summary>
        /// Every view in this list gets the card's first color in SetColorViews.
        /// SecondCardColorViews gets the second color, or the first again when the card has only
        /// one.
        /// </summary>
        public List<CardInspectionColorView> FirstCardColorViews = new List<CardInspectionColorView>();
        public List<CardInspectionColorView> SecondCardColorViews = new List<CardInspectionColorView>();

        public CardColorButtonView ColorButtonLeft;
        public CardColorButtonView ColorButtonRight;

        /// <summary>
        /// Uniform local scale applied to the attached card in AttachCard; 1 leaves the card at its
        /// prefab size.
        /// </summary>
        public float AttachedCardScale;
        public GameObject NewMarkerPrefab;

        public GameObject CardPositionRoot;

        /// <summary>
        /// When true, the mediator plays the card's enter animation as soon as the card finishes
        /// loading, even if the panel was never focused.
        /// </summary>
        public bool PlayEnterAnimationImmediately;

        /// <summary>
        /// Aux channel passed to the sound manager when the mediator turns the attached avatar's
        /// audio on or off with focus.
        /// </summary>
        public global::SoundManager.AudioAuxType AudioAuxType;

        /// <summary>
        /// -1 means no card. The mediator treats any negative id as an empty slot and plays the
        /// unrevealed frame animation instead of loading.
        /// </summary>
        public int InspectedCardId = -1;
        public Signal<int> InspectedCardChangedSignal = new Signal<int>();
        public Signal<bool> PanelFocusSetSignal = new Signal<bool>();
        public Signal TappedSignal = new Signal();
        public Signal<GameObject> AttachedCardChangedSignal = new Signal<GameObject>();
		public Signal HiddenSignal = new Signal();

		/// <summary>
		/// Set by AttachCard and read back by the mediator to destroy the card, animate it and find
		/// the avatar's prefab path. ClearAttachedCard nulls both fields together.
		/// </summary>
		private CardView AttachedCard;
		private CardAvatarView AttachedCardAvatar;

		/// <summary>
		/// Animator state whose exit is hooked in Awake to raise HiddenSignal.
		/// </summary>
		public static AnimationParameter HideState = new AnimationParameter { Name = "CardInspectionFrame_Hide" };

		public enum CardDescriptionType
		{
			Short,
			Long
		}

        /// <summary>
        /// Built once per type from Enum.GetValues, so it lists every CardColor value in ascending
        /// order. It is used to split a combined flag value into its parts.
        /// </summary>
        private static readonly CardColor[] AllCardColors = (CardColor[])System.Enum.GetValues(typeof(CardColor));

		protected override void Awake()
		{	
			// The listener is optional. Without it, nothing reacts to leaving the hide state and
			// HiddenSignal never fires.
			StateMachineBehaviourListener listener = GetComponent<StateMachineBehaviourListener>();
			if (listener != null)
			{
				listener.RegisterExitAction(HideState.Id, OnNewHandler);
			}
			
			// Stats start hidden, so sun cost, attack and health only appear once they are set for
			// a card.
			HideStatsAtStart();
		}

        /// <summary>
        /// Shortcut from the component's context menu: inspects a fixed card id and then fires the
        /// reveal trigger directly.
        /// </summary>
        [ContextMenu("Inspect Peashooter")]
        public void InspectPeashooter()
        {
            SetInspectedCard(10);
            FrameAnimator.SetTrigger("RevealTrigger");
        }

        public void SetInspectedCard(int newInspectedCard)
        {
            // Setting the current id again does nothing, so listeners rebuild only on a real
            // change and passing the same id twice does not reload the card.
            if (newInspectedCard != InspectedCardId)
            {
                InspectedCardId = newInspectedCard;
                InspectedCardChangedSignal.Dispatch(newInspectedCard);
            }
        }

        public void AttachCard(CardView card, bool isFighter)
        {
            AttachedCard = card;
            AttachedCardAvatar = card.GetAvatar();

            GameObject cardAvatarGameObject = AttachedCard.GetGameObject();
            cardAvatarGameObject.transform.localScale = Vector3.one * AttachedCardScale;

			// Fighters and non-fighters sit at different anchors. Passing false keeps the card's
			// local position, rotation and the scale just set, relative to the chosen anchor.
			cardAvatarGameObject.transform.SetParent(
                isFighter ? CardPreviewPositionFighter : CardPreviewPositionNonFighter, false);

			// CardPositionRoot is passed as both arguments to the sorting-layer utility; the step
			// is skipped when no root is assigned.
			if (CardPositionRoot != null)
			{
                UIUtilities.SetRendererSortingLayerFromCanvasCameraSetter(CardPositionRoot, CardPositionRoot);
			}
			
            // Listeners receive the card's own game object, the one just scaled and reparented.
            AttachedCardChangedSignal.Dispatch(cardAvatarGameObject);
        }

        public void SetFocusedPanel(bool inFocus)
        {
            PanelFocusSetSignal.Dispatch(inFocus);
        }

        /// <summary>
        /// Only drops the references; destroying the card's game object is up to the caller, and
        /// the mediator does that before calling this.
        /// </summary>
        public void ClearAttachedCard()
        {
            AttachedCard = null;
            AttachedCardAvatar = null;
        }

        public CardView GetAttachedCard()
        {
            return AttachedCard;
        }

        public CardAvatarView GetAttachedCardAvatar()
        {
            return AttachedCardAvatar;
        }

        public void OnTapped()
        {
            TappedSignal.Dispatch();
        }

        /// <summary>
        /// Each stat view is optional, so a missing reference is skipped rather than causing an
        /// error.
        /// </summary>
        public void HideStatsAtStart()
        {
            if (SunCostView != null)
            {
                SunCostView.Hide();
            }

            if (HealthView != null)
            {
                HealthView.Hide();
            }

            if (AttackView != null)
            {
                AttackView.Hide();
            }
        }

        public void SetText(string cardName, string cardShortDescriptionLocalizationKey,
            string cardLongDescriptionLocalizationKey, string flavorText, string cardTypes)
        {
            if (CardNameLabelUI != null)
            {
                CardNameLabelUI.text = cardName;
            }

            if (TappableTaggedTextView != null)
            {
                // Only the localization key that matches DescriptionType is shown; the other key
                // is ignored.
                switch (DescriptionType)
                {
                    case CardDescriptionType.Long:
                        TappableTaggedTextView.TaggedTextView.SetTextFromLocalizationKey(cardLongDescriptionLocalizationKey);
                        break;
                    case CardDescriptionType.Short:
                        TappableTaggedTextView.TaggedTextView.SetTextFromLocalizationKey(cardShortDescriptionLocalizationKey);
                        break;
                }
            }

            if (CardFlavorTextLabelUI != null)
            {
                CardFlavorTextLabelUI.text = flavorText;
            }

            if(CardSubtypesLabelUI != null)
            {
                // An empty types string clears the label; otherwise the string is inserted into
                // SubTypeFormatString as argument {0}.
                CardSubtypesLabelUI.text = cardTypes.Length > 0 ? string.Format(SubTypeFormatString, cardTypes) : string.Empty;
            }
        }

        public void SetHasDescription(bool hasDescription)
        {
            // The name label is moved only when all three references exist: under the default
            // anchor when there is a description, under the no-description anchor otherwise.
            if (CardNameLabelUI != null && CardNamePositionDefault != null && CardNamePositionNoDescription != null)
            {
                CardNameLabelUI.transform.SetParent(
                    hasDescription ? CardNamePositionDefault.transform : CardNamePositionNoDescription.transform,
                    false);
            }

            if (CardDescriptionHolder != null)
            {
                CardDescriptionHolder.SetActive(hasDescription);
            }
        }

        public void SetAndShowSunCost(FactionType factionType, int sunCost)
        {
            if (SunCostView != null)
            {
                SunCostView.SetFaction(factionType);
                SunCostView.ShowAndSetSunCost(sunCost);
            }
        }

        /// <summary>
        /// Health is shown whenever its view exists; attack is shown only when above zero. For
        /// example, (0, 3) shows health 3 and hides the attack view.
        /// </summary>
        public void SetAndShowFighterStats(int attack, int health)
        {
            if (HealthView != null)
            {
                HealthView.ShowAndSetText(health.ToString());
            }

            if (AttackView != null)
            {
                if (attack > 0)
                {
                    AttackView.ShowAndSetText(attack.ToString());
                }
                else
                {
                    AttackView.Hide();
                }
            }
        }

        public void SetAttackIcon(CardFrameIconType iconType)
        {
            SetStatIcon(AttackView, iconType);
        }

        public void SetHealthIcon(CardFrameIconType iconType)
        {
            SetStatIcon(HealthView, iconType);
        }

        /// <summary>
        /// Shared by the attack and health icon setters; a missing view skips the sprite lookup
        /// too.
        /// </summary>
        private void SetStatIcon(CardInspectionStatView view, CardFrameIconType iconType)
        {
            if (null != view)
            {
                var icon = IconSprites.GetSpriteByType(iconType);
                view.SetIconSprite(icon);
            }
        }

        public void HideFighterStats()
        {
            if (HealthView != null)
            {
                HealthView.Hide();
            }

            if (AttackView != null)
            {
                AttackView.Hide();
            }
        }

        /// <summary>
        /// Splits the flag value, then colors both view lists, the faction sprites and the two
        /// buttons using at most the first two colors found.
        /// </summary>
        public void SetCardColor(CardColor cardColor)
        {
            List<CardColor> individualColors = GetIndividualColorsFromCombined(cardColor);

            // When no flag matches, the first color falls back to CardColor's zero value.
            CardColor firstCardColor = individualColors.Count > 0 ? individualColors[0] : 0;
            bool hasSecondColor = individualColors.Count > 1;
            // A single-color card reuses its one color as the second, so every second-color view
            // and the right button match the first. For example, parts [A, B, C] give first A and
            // second B, and C is ignored.
            CardColor secondCardColor = hasSecondColor ? individualColors[1] : firstCardColor;

            SetColorViews(firstCardColor, secondCardColor);
            SetColorFactionViews(firstCardColor, secondCardColor, hasSecondColor);

            if (ColorButtonLeft != null)
            {
                ColorButtonLeft.Color = firstCardColor;
            }

            if (ColorButtonRight != null)
            {
                ColorButtonRight.Color = secondCardColor;
            }
        }

        private void SetColorViews(CardColor firstCardColor, CardColor secondCardColor)
        {
            for (int i = 0; i < FirstCardColorViews.Count; ++i)
            {
                FirstCardColorViews[i].SetCardColor(firstCardColor);
            }

            for (int i = 0; i < SecondCardColorViews.Count; ++i)
            {
                SecondCardColorViews[i].SetCardColor(secondCardColor);
            }
        }

        /// <summary>
        /// With two colors, the left sprite shows the first and the right shows the second. With
        /// one color, the left sprite is hidden and the right sprite shows the only color.
        /// </summary>
        private void SetColorFactionViews(CardColor firstCardColor, CardColor secondCardColor, bool hasSecondColor)
        {
            if (hasSecondColor)
            {
                if (LeftCardColorSpriteView != null)
                {
                    LeftCardColorSpriteView.gameObject.SetActive(true);
                    LeftCardColorSpriteView.SetCardColor(firstCardColor);
                }

                if (RightCardColorSpriteView != null)
                {
                    RightCardColorSpriteView.gameObject.SetActive(true);
                    RightCardColorSpriteView.SetCardColor(secondCardColor);
                }
            }
            else
            {
                if (LeftCardColorSpriteView != null)
                {
                    LeftCardColorSpriteView.gameObject.SetActive(false);
                }

                if (RightCardColorSpriteView != null)
                {
                    RightCardColorSpriteView.gameObject.SetActive(true);
                    RightCardColorSpriteView.SetCardColor(firstCardColor);
                }
            }
        }

        /// <summary>
        /// Example: if the enum's values are 1, 2 and 4 and the card's value is 5, the loop
        /// collects 1 and then 4. An enum member equal to 0 can never match, since x &amp; 0 is 0.
        /// </summary>
        private List<CardColor> GetIndividualColorsFromCombined(CardColor combinedColor)
        {
            List<CardColor> colorsOut = new List<CardColor>();

            for (int i = 0; i < AllCardColors.Length; ++i)
            {
                if ((combinedColor & AllCardColors[i]) != 0)
                {
                    colorsOut.Add(AllCardColors[i]);
                }
            }

            return colorsOut;
        }

        public void SetRarity(RarityValue rarityValue, string labelText, string set)
        {
            if (RarityView != null)
            {
                RarityView.SetRarity(rarityValue, labelText, set);
            }
        }

        /// <summary>
        /// Shows or hides the spinner used while the card is loading; does nothing if no spinner is
        /// assigned.
        /// </summary>
        public void SetAssetLoadingSpinnerVisibility(bool visible)
        {
            if (AssetLoadingSpinnerView != null)
            {
                if (visible)
                {
                    AssetLoadingSpinnerView.Show();
                }
                else
                {
                    AssetLoadingSpinnerView.Hide();
                }
            }
        }

        /// <summary>
        /// This and the trigger helpers below each set one named trigger on the frame animator and
        /// do nothing when none is assigned.
        /// </summary>
        public void PlayFrameUnrevealedAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("UnrevealedTrigger");
            }
        }

        public void PlayFrameRevealAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("RevealTrigger");
            }
        }

        public void PlayFrameRevealedAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("RevealedTrigger");
            }
        }

        public void PlayFrameHideAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("HideTrigger");
            }
        }

        public void PlayFrameBuyAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("BuyTrigger");
            }
        }

        public void PlayFrameSellAnimation()
        {
            if (FrameAnimator != null)
            {
                FrameAnimator.SetTrigger("SellTrigger");
            }
        }

		/// <summary>
		/// Exit callback for HideState, registered in Awake; the sender and event args are ignored.
		/// </summary>
		private void OnNewHandler(System.Object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			HiddenSignal.Dispatch();
		}
		
        public GameObject GetGameObject()
        {
            return gameObject;
        }

        public void SetCardCount(int displayAmt)
        {
            if (CardCountLabel != null)
            {
                // Shows the count with an x prefix; for example, 3 becomes "x3".
                CardCountLabel.text = string.Format("x{0}", displayAmt);
            }
        }

        public void SetCardCountActive(bool active)
        {
            if (CardCountView != null)
            {
                // Shows or hides the whole count view; the label text is left as it was.
                CardCountView.gameObject.SetActive(active);
            }
        }
    }
}
