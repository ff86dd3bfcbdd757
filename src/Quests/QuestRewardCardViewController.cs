/*
 * Builds the visuals for a card given as a quest reward and opens the card inspection overlay for
 * it. SetupCardView looks up the card's data and fills a frame configuration with faction, rarity,
 * color, type flags and an in-hand sprite. It then applies that configuration to the supplied
 * view. ShowCardInspection dispatches an overlay config holding just that card.
 */
using BravoNor.CardInspection;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestRewardCardViewController
    {
        [Inject] public CardDataProvider DataProvider { private get; set; }
        [Inject] public ResourceLoader Loader { private get; set; }
        [Inject] public ShowCardInspectionOverlaySignal ShowCardInspectionSignal { private get; set; }

        private Sprite GetSprite(CardData data)
        {
            // For a PrefabName of "X", this loads the sprite at "Cards/GeneratedSprites/InHand/X".
            string cardSpritePath = string.Format("{0}/{1}", "Cards/GeneratedSprites/InHand", data.PrefabName);
            return Loader.LoadResource<Sprite>(cardSpritePath);
        }
        
        public void ShowCardInspection(int cardId)
        {
            // The list holds a single card at index 0, with crafting and wrapping turned off.
            ShowCardInspectionSignal.Dispatch(new CardInspectionOverlayConfig
            {
                CardsToBeViewed = new System.Collections.Generic.List<int>
                {
                    cardId
                },
                InitiallyViewedCardIndex = 0,
                ShowCrafting = false,
                Wrapping = false
            });
        }

        public void SetupCardView(CollectionCardFrameView cardView, int cardId)
        {
            CardData data = DataProvider.GetCardData(cardId);
            var config = new CollectionCardFrameViewConfiguration
            {
                Faction = data.Faction,
                Rarity = (RarityValue)data.Rarity,
                Color = data.Color,

                IsFighter = data.IsFighter,
                IsPower = data.IsPower,

                CardFace = GetSprite(data)
            };

            config.Apply(cardView);
        }
    }
}
