/*
 * Looks up the sprite listed for a card colour and puts it on the image, after the base
 * SetCardColor has run.
 */
using System;
using System.Collections.Generic;
using BravoNor.CardInspection;
using BravoNor.Engine.Components;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI.Partials
{
    /// <summary>
    /// Shows a class (colour) as the sprite listed for it.
    /// </summary>
    public class CardInspectionColorSpriteView : CardInspectionColorView
    {
        [Serializable]
        public class ColorSprite
        {
            public CardColor Color;
            public Sprite Sprite;
        }

        public Image Image;
        public List<ColorSprite> Sprites = new List<ColorSprite>();

        public override void SetCardColor(CardColor cardColor)
        {
            base.SetCardColor(cardColor);
            // First match wins; with no entry the image keeps its sprite, but an entry with no
            // sprite set clears it.
            ColorSprite colorSprite = Sprites.Find(entry => entry.Color == cardColor);
            if (Image != null && colorSprite != null)
            {
                Image.sprite = colorSprite.Sprite;
            }
        }
    }
}
