using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    /// <summary>
    /// What picks a card's frame sprites.
    /// </summary>
    public class CardFrameSpriteData
    {
        public FactionType Faction;
        public RarityValue Rarity;
        public string Set;
        public bool IsFighter;
        public bool IsPower;
        public bool IsSignaturePower;
    }
}
