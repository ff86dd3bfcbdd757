/*
 * Shows a stack of superpower cards, one per card position, by cloning a hidden template entry and
 * placing a new card frame inside each clone. InitializeView builds the entries, wires the tap
 * listeners and sets up the frames. InitializeLocStrings then fills in names and descriptions by
 * reading InfoViews by index. Taps and closing are reported through signals for the mediator to
 * handle.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
	public class SuperpowerStackView : View
	{
		public SuperpowerStackViewData ViewData;
		public SuperpowerStackViewConfig ViewConfig;
		public SuperpowerInfoView TemplateView;
		public CollectionCardFrameView CardViewPrefab;

		/// <summary>
		/// The dispatched number is the card's index in ViewData.CardIds.
		/// </summary>
		public Signal<int> CardTappedAtIndexSignal = new Signal<int>();
        public Signal CloseButtonTapped = new Signal();

		/// <summary>
		/// Slots in the layout; the number of cards shown is the smaller of this count and the card
		/// id count.
		/// </summary>
		public List<RectTransform> CardPositions = new List<RectTransform>();
		
		private CardInspection.KeywordAbilityInfoProvider KeywordAbilityInfoProvider;
		private GameObjectInstantiator GameObjectInstantiator;
		/// <summary>
		/// Filled in loop order, so entry i here matches CardIds[i] and CardPositions[i].
		/// </summary>
		private readonly List<SuperpowerInfoView> InfoViews = new List<SuperpowerInfoView>();
		
		public void InitializeView(SuperpowerStackViewData data, CardInspection.KeywordAbilityInfoProvider keywordAbilityInfoProvider, GameObjectInstantiator objectInstantiator, CardDataProvider cardDataProvider)
		{
			KeywordAbilityInfoProvider = keywordAbilityInfoProvider;
			GameObjectInstantiator = objectInstantiator;
			ViewData = data;
			
			// Hidden so the original does not show among the clones; clones start inactive and are
			// switched on when placed.
			TemplateView.gameObject.SetActive(false);

			// Sprites is indexed with the same i, so it needs at least as many entries as the
			// cards shown.
			for (int i = 0; i < CardPositions.Count && i < ViewData.CardIds.Count; i++)
			{
				SuperpowerInfoView view = CreateInfoView(i);
				SetupTapListener(view, i);
				CardData cardData = cardDataProvider.GetCardData(ViewData.CardIds[i]);
				ConfigureCardFrameView(ViewData.Sprites[i], view, cardData);
			}
		}

		private void SetupTapListener(SuperpowerInfoView view, int localIndex)
		{
			// Each call captures its own localIndex, so every card reports its own position.
			view.CardView.OnCardTapped.AddListener(() =>
			{
				view.CardView.AnimLittleBounce();
				CardTappedAtIndexSignal.Dispatch(localIndex);
			});
		}

		private SuperpowerInfoView CreateInfoView(int i)
		{
			SuperpowerInfoView view = InstantiateTemplateView();

			RectTransform holder = CardPositions[i];
			// Passing false keeps the clone's local layout values, so it fits the holder instead
			// of keeping its world position.
			view.transform.SetParent(holder, false);
			view.gameObject.SetActive(true);
			
			// When no provider is given, as in the test controller, link setup is skipped and the
			// text shows without tappable keywords.
			if (KeywordAbilityInfoProvider != null)
			{
				view.TaggedTextWithTappableLinkView.Init();
				view.TaggedTextWithTappableLinkView.Configure(ViewData.Faction, KeywordAbilityInfoProvider);
			}
			
			InfoViews.Add(view);
			return view;
		}

		private SuperpowerInfoView InstantiateTemplateView()
		{
			SuperpowerInfoView view = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(TemplateView.gameObject)
				.GetComponent<SuperpowerInfoView>();
			// A new card frame is made for each entry, parented under the entry's holder and given
			// the configured size.
			CollectionCardFrameView cardView = GameObjectInstantiator.InstantiatePrefabWithoutContextAdd(CardViewPrefab.gameObject)
				.GetComponent<CollectionCardFrameView>();
			cardView.transform.SetParent(view.CardHolder, false);
			cardView.GetComponent<RectTransform>().sizeDelta = ViewConfig.CardSizeDelta;
			view.CardView = cardView;
			return view;
		}
		
		public void InitializeLocStrings(LocalizationMapper localizationMapper, CardDataProvider cardDataProvider)
		{
			// This uses the same bounds as InitializeView, so InfoViews[i] exists for every i
			// reached.
			for (int i = 0; i < CardPositions.Count && i < ViewData.CardIds.Count; i++)
			{
				SuperpowerInfoView view = InfoViews[i];
				CardData cardData = cardDataProvider.GetCardData(ViewData.CardIds[i]);
				SetTextStrings(localizationMapper, cardData, view);
			}
		}

		private void SetTextStrings(LocalizationMapper localizationMapper, CardData cardData, SuperpowerInfoView view)
		{
			string prefabName = cardData.PrefabName;
			// The name is translated at once, while the description goes in as a localization key
			// that the tagged text view resolves through its mediator.
			view.CardNameLabel.text = localizationMapper.TranslateString(Game.CardTextConstants.GetName(prefabName));
			view.TaggedTextWithTappableLinkView.TaggedTextView.SetTextFromLocalizationKey(
				Game.CardTextConstants.GetShortDescription(prefabName)
				);
		}

		private void ConfigureCardFrameView(Sprite sprite, SuperpowerInfoView view, CardData cardData)
		{
			CollectionCardFrameViewConfiguration configuration = new CollectionCardFrameViewConfiguration
			{
				Faction = ViewData.Faction,
				Rarity = (Engine.Components.RarityValue)cardData.Rarity,
				Color = cardData.Color,
				IsFighter = false,
				IsPower = true,
				CardFace = sprite
			};
			
			// The frame size is set before the configuration is applied.
			view.CardView.FrameImage.rectTransform.sizeDelta = ViewConfig.CardFrameImageDelta;
			
			configuration.Apply(view.CardView);
		}

        public void SignalCloseButtonTapped()
        {
            CloseButtonTapped.Dispatch();
        }
    }
}
