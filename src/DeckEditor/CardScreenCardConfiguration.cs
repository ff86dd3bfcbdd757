using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.UI;
using BravoNor.Utilities;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// How a card screen shows a card in one location: its frame and translated name, its copies
    /// counted in the deck and among the owned cards, dimmed when unowned or when no owned copy is
    /// left.
    /// </summary>
    public static class CardScreenCardConfiguration
    {
        public static CollectionCardFrameViewConfiguration Create(CardData cardData, CardLocation location, int count, LocalizationMapper localizationMapper)
        {
            return new CollectionCardFrameViewConfiguration
            {
                CardId = cardData.Id,
                CardName = localizationMapper.TranslateString(CardTextConstants.GetName(cardData.PrefabName)),
                Faction = cardData.Faction,
                Rarity = (RarityValue)cardData.Rarity,
                Color = cardData.Color,
                IsFighter = cardData.IsFighter,
                IsPower = cardData.IsPower,
                Count = count,
                ShowCount = location == CardLocation.Deck || location == CardLocation.Owned,
                Disabled = location == CardLocation.Unowned || (location == CardLocation.Owned && count == 0)
            };
        }
    }
}
