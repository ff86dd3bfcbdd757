using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public static class CardViewConstants
    {
        /// <summary>
        /// The holder of the in-hand sprites of one card color, e.g. Cards/SpriteHolders/Solar.
        /// </summary>
        public static string GetCardSpriteHolderAssetPathForColor(CardColor color)
        {
            return "Cards/SpriteHolders/" + color;
        }
    }
}
