/*
 * Looks up the tint listed for a card colour and applies it to the image, after the base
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
    /// Shows a class (colour) by tinting an image with the tint listed for it.
    /// </summary>
    public class CardInspectionColorColorizeImageView : CardInspectionColorView
    {
        [Serializable]
        public class ColorTint
        {
            public CardColor Color;
            /// <summary>
            /// White by default, which leaves the image's own colours unchanged.
            /// </summary>
            public Color Tint = UnityEngine.Color.white;
        }

        public Image Image;
        public List<ColorTint> Tints = new List<ColorTint>();

        public override void SetCardColor(CardColor cardColor)
        {
            base.SetCardColor(cardColor);
            // Find returns the first match, so a later duplicate colour is ignored; with no match
            // the image keeps its current colour.
            ColorTint colorTint = Tints.Find(entry => entry.Color == cardColor);
            if (Image != null && colorTint != null)
            {
                Image.color = colorTint.Tint;
            }
        }
    }
}
