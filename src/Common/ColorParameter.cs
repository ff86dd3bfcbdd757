/*
 * A serializable table with one value per card color, one field for each of the ten colors.
 * GetForCardColor returns the field for a single color and throws ArgumentOutOfRangeException for
 * Colorless, for combined flags and for any other unlisted value. ColorSpriteParameter fixes the
 * type to Sprite, which gives a concrete non-generic type for Unity serialized fields.
 */
using System;
using UnityEngine;
using BravoNor.Engine.Components;

namespace BravoNor.Common
{
    [Serializable]
    public class ColorParameter<T>
    {
        public T Brainy;
        public T Guardian;
        public T Hearty;
        public T Hungry;
        public T Kabloom;
        public T Madcap;
        public T MegaGro;
        public T Smarty;
        public T Sneaky;
        public T Solar;

        public T GetForCardColor(CardColor color)
        {
            switch (color)
            {
                case CardColor.Kabloom:
                    return Kabloom;
                case CardColor.MegaGro:
                    return MegaGro;
                case CardColor.Guardian:
                    return Guardian;
                case CardColor.Smarty:
                    return Smarty;
                case CardColor.Solar:
                    return Solar;
                case CardColor.Brainy:
                    return Brainy;
                case CardColor.Hearty:
                    return Hearty;
                case CardColor.Sneaky:
                    return Sneaky;
                case CardColor.Hungry:
                    return Hungry;
                case CardColor.Madcap:
                    return Madcap;
                default:
                    throw new ArgumentOutOfRangeException("color", color, null);
            }
        }
    }

    [Serializable]
    public class ColorSpriteParameter : ColorParameter<Sprite>
    {
    }
}
