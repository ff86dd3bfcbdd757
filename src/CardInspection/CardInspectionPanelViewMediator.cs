/*
 * Mediator that turns a card id on CardInspectionPanelView into a filled-in panel. On
 * InspectedCardChangedSignal it tears down the previous card, fills in text, stats, colors, rarity
 * and owned count from CardDataProvider and localization, then starts an async CardViewFactory
 * build whose callback attaches the card. Focus changes act only on transitions and control avatar
 * audio and the one-time enter animation. The paths share the pending request, the avatar prefab
 * path to unload, the avatar object and the InFocus/PlayedEnterAnimation flags.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Text;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Utilities;
using BravoNor.Engine;

namespace BravoNor.CardInspection
{
    public class CardInspectionPanelViewMediator : Mediator 
    {
        [Inject]
        public CardInspectionPanelView View { private get; set; }
        [Inject]
        public CardViewFactory CardViewFactory { private get; set; }
        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventory { private get; set; }
        [Inject]
        public CardDataProvider CardDataProvider { private get; set; }
		[Inject]
		public SoundManagerInterface SoundManager { private get; set; }
		[Inject]
        public KeywordAbilityInfoProvider KeywordAbilityInfoProvider { private get; set; }
        [Inject]
        public ResourceLoader ResourceLoader { private get; set; }
        [Inject]
        public ViewConfigurator ViewConfigurator { private get; set; }
        
        /// <summary>
        /// Appended after every subtype, so the subtypes and the type word come out
        /// space-separated.
        /// </summary>
        private const string TYPE_SEPARATOR = " ";
        /// <summary>
        /// Prefab path of the loaded avatar. It is recorded when a card arrives and passed to
        /// ResourceLoader.UnloadAsset on teardown; null means there is nothing to unload.
        /// </summary>
        private string CardResourcePath;
		
		private GameObject AvatarGameObject;

        /// <summary>
        /// Pending async card build, kept so that a card change or removal can call Cancel on it.
        /// It is set back to null when the build callback runs.
        /// </summary>
        private ResourceLoadRequest ActiveResourceLoadRequest;

        /// <summary>
        /// Last focus state applied. HandleSetFocus compares against it so the focus handlers run
        /// only on transitions.
        /// </summary>
        private bool InFocus;
        /// <summary>
        /// Reset on each card change, so every new card plays its inspection animation once.
        /// </summary>
        private bool PlayedEnterAnimation;

        public override void OnRegister()
        {
			View.InspectedCardChangedSignal.AddListener(HandleInspectedCardChanged);
            View.PanelFocusSetSignal.AddListener(HandleSetFocus);
            if (View.TappableTaggedTextView != null)
            {
                // Taps on plain description text, not on a keyword link, are forwarded to the
                // view's tapped signal.
                View.TappableTaggedTextView.TaggedTextView.OnNonLinkTapped.AddListener(HandleDescriptionNonLinkTapped);
                View.TappableTaggedTextView.Init();
            }

            // The count starts hidden while in a game or opening packs; SetViewCardQuantityForCard
            // applies the same rule again for each card.
            View.SetCardCountActive(CanShowCardCount());
        }

        private bool CanShowCardCount()
        {
            return !ViewConfigurator.IsInGame() && !ViewConfigurator.IsOpeningPacks();
        }

        public override void OnRemove()
        {
            // Teardown order: cancel any pending build, mute the current avatar, then unload its
            // asset by the stored prefab path.
            CancelActiveResourceLoadRequest();
			
			SetAudioForAvatar(AvatarGameObject, false);

			UnloadCardAssets();
		}

        private void CancelActiveResourceLoadRequest()
        {
            if (ActiveResourceLoadRequest != null)
            {
                ActiveResourceLoadRequest.Cancel();
            }
        }

        private void HandleDescriptionNonLinkTapped()
        {
            // While a keyword tooltip is showing, a tap on plain text does not raise the view's
            // tapped signal.
            if (View.TappableTaggedTextView != null && !View.TappableTaggedTextView.IsShowingTooltip())
            {
                View.OnTapped();
            }
        }

        private void HandleInspectedCardChanged(int newCardId)
        {
            // The previous card is torn down first: its build is cancelled, the attached card is
            // destroyed and unloaded, focus is dropped (muting it and hiding any tooltip), and the
            // enter animation flag is cleared.
            CancelActiveResourceLoadRequest();
			DestroyAttachedCard();			
            HandleSetFocus(false);
            PlayedEnterAnimation = false;
            if (View.TappableTaggedTextView != null)
            {
                View.TappableTaggedTextView.HideToolTip(true);
            }

            // Negative ids, such as the view's default -1, mean an empty slot: there is no data
            // lookup or load, only the unrevealed frame animation.
            if (newCardId >= 0)
            {
                SetViewValuesForCard(newCardId);
                // Text and stats are already filled in from card data; the spinner stays up until
                // the async build calls back.
                View.SetAssetLoadingSpinnerVisibility(true);
                ActiveResourceLoadRequest = BeginCardResourceLoadRequest(newCardId);
                
                var automationFindable = View.gameObject.GetComponent<AutomationFindable>();
                // Tags the panel for automation lookup; for example, card 42 gives
                // "CardInspectionPanel_42".
                automationFindable.AutomationId = "CardInspectionPanel_" + newCardId;
            }
			else
			{
				View.PlayFrameUnrevealedAnimation();
			}
        }

        private void HandleSetFocus(bool inFocus)
        {
            // Only transitions act. Focusing an already focused panel, or unfocusing an unfocused
            // one, just rewrites the same flag.
            if (inFocus && !InFocus)
            {
                HandleFrameBecameFocused();
            }
            else if (!inFocus && InFocus)
            {
                HandleFrameLostFocus();
            }

            InFocus = inFocus;
        }

        private void HandleFrameBecameFocused()
        {
            // If the card is still loading, PlayEnterAnimation does nothing and the flag stays
            // false, so HandleCardCreated plays the animation when the card arrives while focused.
            if (!PlayedEnterAnimation)
            {
                PlayEnterAnimation();
            }

            SetAudioForAvatar(AvatarGameObject, true);
        }
        
        private void HandleFrameLostFocus()
        {
			if (View.TappableTaggedTextView != null && View.TappableTaggedTextView.IsShowingTooltip ())
				View.TappableTaggedTextView.HideToolTip (false);
			
			SetAudioForAvatar(AvatarGameObject, false);
        }

        private void SetAudioForAvatar(GameObject obj, bool audible)
        {
            if (obj != null)
            {
                // The aux value is 1 when audible and 0 when not; a null object (no card loaded
                // yet) is skipped.
                SoundManager.SetAudioAux(obj, audible ? 1 : 0, View.AudioAuxType);
            }
        }

        private void SetViewValuesForCard(int cardId)
		{
			CardData cardData = CardDataProvider.GetCardData(cardId);
			
			SetViewDescriptionFieldsForCard(cardData);
			SetViewStatFieldsForCard(cardData);
			SetViewMetaDataFieldsForCard(cardData);
            SetViewCardQuantityForCard(cardData);

            if (View.TappableTaggedTextView != null)
            {
                View.TappableTaggedTextView.Configure(cardData.Faction, KeywordAbilityInfoProvider);
            }
        }

        private void SetViewDescriptionFieldsForCard(CardData cardData)
        {
            string prefabName = cardData.PrefabName;
			
			string cardName = LocalizationMapper.TranslateString(CardTextConstants.GetName(prefabName));
			string cardShortDesciptionKey = CardTextConstants.GetShortDescription(prefabName);
            string cardLongDesciptionKey = CardTextConstants.GetLongDescription(prefabName);
			string flavorText = CardTextConstants.GetFlavorText(prefabName);

            // Flavor text is optional: a missing localization key gives an empty string instead of
            // a translation.
            string flavorTextTranslated = LocalizationMapper.HasKey(flavorText) ? LocalizationMapper.TranslateString(flavorText) : string.Empty;
            string typesString = BuildSubtypesAndTypesString(cardData);

			View.SetText(cardName, cardShortDesciptionKey, cardLongDesciptionKey, flavorTextTranslated, typesString);
            // Whether there is a description is judged from the long key alone, whatever
            // DescriptionType is: the key must exist and translate to non-empty text.
            bool descriptionHasLocalization = LocalizationMapper.HasKey(cardLongDesciptionKey) && !string.IsNullOrEmpty(LocalizationMapper.TranslateString(cardLongDesciptionKey));
            View.SetHasDescription(descriptionHasLocalization);
        }

        /// <summary>
        /// Example: subtypes that translate to "A" and "B" with type "C" build "A B C"; with no
        /// subtypes the result is just the type text.
        /// </summary>
        private string BuildSubtypesAndTypesString(CardData cardData)
        {
            StringBuilder typesBuilder = new StringBuilder();

            BuildSubtypesString(cardData, typesBuilder);
            BuildTypesString(cardData, typesBuilder);

            return typesBuilder.ToString();
        }

        private void BuildSubtypesString(CardData cardData, StringBuilder outputStringBuilder)
        {
            for (int i = 0; i < cardData.SubTypes.Count; i++)
            {
                string subTypeLocalizationKey = CardTextConstants.GetSubtypeString(cardData.SubTypes[i]);
                string subTypeString = LocalizationMapper.TranslateString(subTypeLocalizationKey);
                outputStringBuilder.Append(subTypeString);
                outputStringBuilder.Append(TYPE_SEPARATOR);
            }
        }

        private void BuildTypesString(CardData cardData, StringBuilder outputStringBuilder)
        {
            string localizationKey = CardTextConstants.GetTypeLocKey(cardData);
            outputStringBuilder.Append(LocalizationMapper.TranslateString(localizationKey));
        }

        private void SetViewStatFieldsForCard(CardData cardData)
        {
            SetViewSunCostFieldsForCard(cardData);
            SetViewHealthAndAttackFieldsForCard(cardData);
		}

        private void SetViewSunCostFieldsForCard(CardData cardData)
        {
            View.SetAndShowSunCost(cardData.Faction, cardData.DisplaySunCost);
        }

        private void SetViewHealthAndAttackFieldsForCard(CardData cardData)
        {
            if (cardData.IsFighter)
            {
                SetStatsForFighter(cardData);
            }
            else
            {
                View.HideFighterStats();
            }
        }

        private void SetStatsForFighter(CardData cardData)
        {
            View.SetAndShowFighterStats(cardData.DisplayAttack, cardData.DisplayHealth);

            CardFrameIconType healthIconType = HealthIconDecider.GetHealthSpriteType(cardData.SpecialAbilities);
            View.SetHealthIcon(healthIconType);

            CardFrameIconType attackIconType = AttackIconDecider.GetAttackSpriteType(cardData.SpecialAbilities);
            View.SetAttackIcon(attackIconType);
        }

        private void SetViewMetaDataFieldsForCard(CardData cardData)
        {
            View.SetCardColor(cardData.Color);
            
            // The numeric rarity is cast to RarityValue. The label uses the card's set-and-rarity
            // key and falls back to a per-rarity key when that key is null or empty.
            RarityValue rarityValue = (RarityValue)cardData.Rarity;
            string rarityLabelText = !string.IsNullOrEmpty(cardData.SetAndRarityKey) ? LocalizationMapper.TranslateString(cardData.SetAndRarityKey) 
                : LocalizationMapper.TranslateString(GetLocalizationKeyForRarity(rarityValue));

            View.SetRarity(rarityValue, rarityLabelText, cardData.Set);
        }

        /// <summary>
        /// Maps the four named rarities to keys; any other value returns an empty string.
        /// </summary>
        private string GetLocalizationKeyForRarity(RarityValue rarity)
        {
            switch (rarity)
            {
                case RarityValue.Common:
                    return "RARITY_R1";
                case RarityValue.Uncommon:
                    return "RARITY_R2";
                case RarityValue.Rare:
                    return "RARITY_R3";
                case RarityValue.Epic:
                    return "RARITY_R4";
                default:
                    return string.Empty;
            }
        }

        private void SetViewCardQuantityForCard(CardData cardData)
        {
            if (cardData.IsPower || cardData.IsPrimaryPower)
            {
                View.SetCardCountActive(false);
                return;
            }
            View.SetCardCountActive(CanShowCardCount());
            PlayerInventory playerInventory = PlayerInventory.GetLocalPlayerInventory();
            int quantity;
            // A card missing from the inventory leaves quantity at 0, so the label reads "x0".
            playerInventory.Cards.TryGetValue(cardData.Id, out quantity);
            View.SetCardCount(quantity);
        }

        private void DestroyAttachedCard()
		{
			// Nothing is destroyed or unloaded when no card is attached, for example while the
			// previous build was still pending.
			CardView attachedCardView = View.GetAttachedCard();
			if (attachedCardView != null)
			{
				UnloadCardAssets();
				Object.Destroy(attachedCardView.GetGameObject());
				View.ClearAttachedCard();
			}
        }

        private void UnloadCardAssets()
        {
            if (!string.IsNullOrEmpty(CardResourcePath))
            {
                ResourceLoader.UnloadAsset(CardResourcePath);
            }
            // Reset even when already empty, so a second call does not unload again.
            CardResourcePath = null;
        }

        private ResourceLoadRequest BeginCardResourceLoadRequest(int newCardId)
        {
            CardViewConfiguration context = new CardViewConfiguration
            {
                Avatar = true,
                Frame = true
            };

            return CardViewFactory.CreateCardAsync(newCardId, context, 
                delegate(CardView cardView)
                {
                    // The closure captures newCardId, so the callback looks up data for the card
                    // the build was started for.
                    HandleCardCreated(newCardId, cardView); 
                }
            );
        }

        private void HandleCardCreated(int cardId, CardView cardView)
        {
            ActiveResourceLoadRequest = null;

            CardData cardData = CardDataProvider.GetCardData(cardId);

            View.AttachCard(cardView, cardData.IsFighter);
            View.SetAssetLoadingSpinnerVisibility(false);

            // Path and avatar object are read from the view after attaching, so later unload and
            // audio calls act on this card.
            CardResourcePath = View.GetAttachedCardAvatar().GetPrefabPath();
			AvatarGameObject = View.GetAttachedCardAvatar().GetGameObject();
			
			// Audio follows the current focus, so a card that loads while the panel is unfocused
			// starts muted.
			SetAudioForAvatar(AvatarGameObject, InFocus);
			
			// Plays when focused or when the view asks for immediate play, and only if not already
			// played. For example, when unfocused with the flag off, the animation waits for
			// HandleFrameBecameFocused.
			bool shouldPlayEnterAnimation = InFocus || View.PlayEnterAnimationImmediately;
			if (shouldPlayEnterAnimation && !PlayedEnterAnimation)
			{
				PlayEnterAnimation();
			}
        }

        private void PlayEnterAnimation()
        {
            if (View.GetAttachedCard() != null)
            {
                View.GetAttachedCard().ShowForInspection();
                PlayedEnterAnimation = true;
            }
        }
    }
}
