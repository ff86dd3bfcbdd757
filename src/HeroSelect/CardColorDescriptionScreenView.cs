/*
 * Holds one class's state and shows it on request. SetCardColor, SetDescription and SetHeroIcons
 * only store values or reparent icons. UpdateView copies the description and the colour to the
 * label and ColorView, and OnDismiss only dispatches DismissSignal.
 */
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Engine.Components;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.HeroSelect
{
    /// <summary>
    /// The description of one card class (colour), with an icon for each hero of that class.
    /// </summary>
    public class CardColorDescriptionScreenView : View
    {
        /// <summary>
        /// The description key of each class, indexed by the class's value.
        /// </summary>
        public class DescriptionKeys
        {
            public const string DESCRIPTION_SUFFIX = "_description";

            /// <summary>
            /// The index is an int cast to CardColor, so DescriptionLabels[(int)color] gives that
            /// colour's loc string followed by _description.
            /// </summary>
            public string this[int cardColor]
            {
                get { return CardColorUtils.GetLocString((CardColor)cardColor) + DESCRIPTION_SUFFIX; }
            }
        }

        public CardColor CardColor;
        public Image IconTemplate;
        public RectTransform HeroIconParent;
        public TextMeshProUGUI DescriptionLabel;
        public CardInspectionColorView ColorView;

        public readonly DescriptionKeys DescriptionLabels = new DescriptionKeys();
        public readonly Signal DismissSignal = new Signal();

        public string Description { get; private set; }
        /// <summary>
        /// Starts as an empty array, so reading it before SetHeroIcons gives no icons rather than
        /// null.
        /// </summary>
        public Image[] HeroIcons { get; private set; } = new Image[0];

        public void SetCardColor(CardColor cardColor)
        {
            CardColor = cardColor;
        }

        public void SetDescription(string description)
        {
            Description = description;
        }

        public void SetHeroIcons(Image[] heroIcons)
        {
            HeroIcons = heroIcons;
            foreach (Image heroIcon in heroIcons)
            {
                // Passing false keeps each icon's local layout instead of its world position.
                heroIcon.transform.SetParent(HeroIconParent, false);
            }
        }

        /// <summary>
        /// Call this after the setters, since they change nothing on screen by themselves.
        /// </summary>
        public void UpdateView()
        {
            DescriptionLabel.text = Description;
            ColorView.SetCardColor(CardColor);
        }

        public void OnDismiss()
        {
            DismissSignal.Dispatch();
        }
    }
}
