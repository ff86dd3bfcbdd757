using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;

namespace BravoNor.Core.DeckEditor
{
    public static class DeckEditorUtils
    {
        /// <summary>
        /// A playable card of the hero's faction that shares one of the hero's classes, or has no
        /// class. Powers go to the superpower slots, not the main deck.
        /// </summary>
        public static bool IsCardAllowedInMainDeck(HeroConfig hero, CardData cardData)
        {
            if (!cardData.Usable || cardData.IsPower || cardData.IsPrimaryPower || cardData.Faction != hero.Faction)
            {
                return false;
            }

            return cardData.Color == CardColor.Colorless || (cardData.Color & hero.Colors) != 0;
        }
    }
}
