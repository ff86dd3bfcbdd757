/*
 * Holds the hero panel's widgets and the current hero id. SetInspectedHero signals only when the
 * id changes, and the mediator answers by calling SetText and setting the icon and badges
 * directly.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.CardInspection
{
    /// <summary>
    /// Inspection of a hero: its name, its description and its two class badges. The mediator
    /// fills it when the inspected hero is set.
    /// </summary>
    public class HeroInspectionPanelView : View
    {
        public Image HeroIcon;
        public TextMeshProUGUI NameLabel;
        public TextMeshProUGUI DescriptionLabel;
        public CardColorButtonView ColorButtonLeft;
        public CardColorButtonView ColorButtonRight;
        public Button DescriptionButton;

        public readonly Signal<string> InspectedHeroChangedSignal = new Signal<string>();
        public readonly Signal DescriptionTappedSignal = new Signal();

        /// <summary>
        /// Stays null until a hero is set, and the mediator reads null as no hero to show.
        /// </summary>
        public string InspectedHeroId { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            DescriptionButton.onClick.AddListener(DescriptionTappedSignal.Dispatch);
        }

        public void SetInspectedHero(string heroId)
        {
            // Setting the same id again does nothing, so the panel is not refilled.
            if (heroId != InspectedHeroId)
            {
                InspectedHeroId = heroId;
                InspectedHeroChangedSignal.Dispatch(heroId);
            }
        }

        /// <summary>
        /// Sets only the two labels; the icon and badges are set by the mediator.
        /// </summary>
        public void SetText(string heroName, string description)
        {
            NameLabel.text = heroName;
            DescriptionLabel.text = description;
        }
    }
}
