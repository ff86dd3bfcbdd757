/*
 * Builds the localization keys for a card's texts by appending fixed suffixes to the prefab name,
 * and the key for a subtype by appending its number to a prefix. GetTypeLocKey picks one of four
 * type-line keys from the card data. Every method only joins strings, so a key that is missing
 * from the localization tables still comes back without error.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;

namespace BravoNor.Game
{
    /// <summary>
    /// Localization keys of a card's texts, built from its prefab name, and of its subtypes and
    /// type line.
    /// </summary>
    public static class CardTextConstants
    {
        public const string NAME_SUFFIX = "_name";
        public const string SHORT_DESCRIPTION_SUFFIX = "_shortDesc";
        public const string LONG_DESCRIPTION_SUFFIX = "_longDesc";
        public const string FLAVOR_TEXT_SUFFIX = "_flavorText";
        public const string SUBTYPE_PREFIX = "Subtype_";
        public const string TYPE_SUPERPOWER = "CardType_Superpower";
        public const string TYPE_PLANT_FIGHTER = "CardType_Plant";
        public const string TYPE_ZOMBIE_FIGHTER = "CardType_Zombie";
        public const string TYPE_TRICK = "CardType_Trick";

        /// <summary>
        /// A prefab name "X" gives the key "X_name"; the three methods below work the same way with
        /// their own suffixes.
        /// </summary>
        public static string GetName(string prefabName)
        {
            return prefabName + NAME_SUFFIX;
        }

        public static string GetShortDescription(string prefabName)
        {
            return prefabName + SHORT_DESCRIPTION_SUFFIX;
        }

        public static string GetLongDescription(string prefabName)
        {
            return prefabName + LONG_DESCRIPTION_SUFFIX;
        }

        public static string GetFlavorText(string prefabName)
        {
            return prefabName + FLAVOR_TEXT_SUFFIX;
        }

        /// <summary>
        /// The subtype number is written in decimal, so subtype 3 gives "Subtype_3".
        /// </summary>
        public static string GetSubtypeString(int subtype)
        {
            return SUBTYPE_PREFIX + subtype;
        }

        /// <summary>
        /// Superpowers first; other cards are fighters of their faction or tricks.
        /// </summary>
        public static string GetTypeLocKey(CardData cardData)
        {
            // This check runs first, so a card that is both a power and a fighter gets the
            // superpower line.
            if (cardData.IsPower || cardData.IsPrimaryPower)
            {
                return TYPE_SUPERPOWER;
            }
            // Any card that is neither a power nor a fighter counts as a trick.
            if (!cardData.IsFighter)
            {
                return TYPE_TRICK;
            }
            // Only the Zombies faction gets the zombie line; a fighter of any other faction gets
            // the plant line.
            return cardData.Faction == FactionType.Zombies ? TYPE_ZOMBIE_FIGHTER : TYPE_PLANT_FIGHTER;
        }
    }
}
