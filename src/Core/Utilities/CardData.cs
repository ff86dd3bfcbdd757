using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// The static definition of a card, keyed by its numeric id (guid). PrefabName also keys its
    /// art and its localized texts.
    /// </summary>
    public class CardData
    {
        /// <summary>
        /// The basic set: its cards have no rarity (R0) and show the common badge and frame.
        /// </summary>
        public const string RARITY_ZERO_SET = "Silver";

        public int Id;
        public string PrefabName;
        public string BaseId;
        public FactionType Faction;
        public CardColor Color;
        public string Set;
        public int Rarity;
        public string SetAndRarityKey;
        public int DisplaySunCost;
        public int DisplayAttack;
        public int DisplayHealth;
        public bool IsFighter;
        public bool IsPower;
        public bool IsPrimaryPower;
        public bool Usable;
        public bool IgnoreDeckLimit;
        public int CraftingBuy;
        public int CraftingSell;
        public List<int> SubTypes = new List<int>();
        public List<SpecialAbilityType> SpecialAbilities = new List<SpecialAbilityType>();

        public static bool IsRarityZero(string set)
        {
            return set == RARITY_ZERO_SET;
        }
    }
}
