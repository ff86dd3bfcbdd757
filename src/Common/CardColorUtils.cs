/*
 * Static helpers over the CardColor flag enum. They split a combination into single colors, test
 * flags and detect multicolor values. They also build localization keys and map each of the ten
 * listed single colors to a sort slot and to the Plants or Zombies faction. Each sort slot pairs
 * one plant color with one zombie color, so within each faction the orders 0 to 4 are distinct.
 * Both switch methods throw ArgumentOutOfRangeException for Colorless, for combined values and for
 * any other unlisted value.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Common
{
    public abstract class CardColorUtils
    {
        protected CardColorUtils()
        {
        }

        /// <summary>
        /// Splits a flag combination into its single colors, in enum declaration order. Colorless
        /// (zero) always passes HasFlag, so it is skipped.
        /// </summary>
        public static List<CardColor> GetColors (CardColor input)
        {
            var colorsList = new List<CardColor>();
            foreach(var color in Enum.GetValues(input.GetType()))
            {
                if ((CardColor)color != CardColor.Colorless && HasFlag(input, (CardColor)color))
                {
                    colorsList.Add((CardColor)color);
                }
            }
            return colorsList;
        }

        /// <summary>
        /// Returns every declared enum value, Colorless included.
        /// </summary>
        public static CardColor[] GetAllColors() { return (CardColor[])Enum.GetValues(typeof(CardColor)); }

        public static bool HasFlag(CardColor flags, CardColor flag)
        {
            // True when every bit of flag is set in flags; when flag is 0 the result is always
            // true.
            return (flags & flag) == flag;
        }

        public static bool IsMulticolor(CardColor color)
        {
            // color & (color - 1) clears the lowest set bit, so a nonzero result means at least
            // two bits are set. For example, 0b0101 & 0b0100 = 0b0100 gives true, while 0b0100 &
            // 0b0011 = 0 gives false.
            return color != 0 && ((color & (color - 1)) != 0);
        }

        public static string GetLocString(CardColor color)
        {
            // The key is built from the enum's name, so Solar gives "Color_Solar".
            return "Color_" + color;
        }

        public static int GetSortingOrder(CardColor color)
        {
            switch (color)
            {
                case CardColor.Guardian:
                case CardColor.Hungry:
                    return 0;
                case CardColor.Kabloom:
                case CardColor.Brainy:
                    return 1;
                case CardColor.MegaGro:
                case CardColor.Madcap:
                    return 2;
                case CardColor.Smarty:
                case CardColor.Hearty:
                    return 3;
                case CardColor.Solar:
                case CardColor.Sneaky:
                    return 4;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }

        public static FactionType GetFactionForColor(CardColor color)
        {
            switch (color)
            {
                case CardColor.Kabloom:
                case CardColor.MegaGro:
                case CardColor.Guardian:
                case CardColor.Smarty:
                case CardColor.Solar:
                    return FactionType.Plants;
                case CardColor.Brainy:
                case CardColor.Hearty:
                case CardColor.Sneaky:
                case CardColor.Hungry:
                case CardColor.Madcap:
                    return FactionType.Zombies;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }
}
