/*
 * Holds references to the widget's parts, with setters that each fill or toggle one of them.
 * SetFaction only records the faction, which DeckWidgetViewController reads to find the deck to
 * edit.
 */
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// One deck in a deck list: its hero icon and name, a select button, and edit and delete
    /// buttons. State holds the entry's DeckSelectorType flags.
    /// </summary>
    public class DeckWidgetView : View
    {
        /// <summary>
        /// Set by DeckWidgetFactory right after it instantiates the widget.
        /// </summary>
        public DeckWidgetConfig Config;
        public DeckSelectorType State;
        public HeroesButton SelectedDeckButton;
        public Button EditButton;
        public Button DeleteButton;
        public Image HeroIcon;
        public TextMeshProUGUI DeckLabel;
        public GameObject SelectedHighlight;

        public FactionType Faction { get; private set; }

        public void SetFaction(FactionType faction)
        {
            Faction = faction;
        }

        /// <summary>
        /// These setters use their fields without null checks, so each referenced part must be
        /// assigned in the prefab.
        /// </summary>
        public void SetHeroIcon(Sprite heroSprite)
        {
            HeroIcon.sprite = heroSprite;
        }

        public void SetDeckLabelText(string deckName)
        {
            DeckLabel.text = deckName;
        }

        /// <summary>
        /// The delete button is shown only while in delete state.
        /// </summary>
        public void SetDeleteState(bool isInDeleteState)
        {
            DeleteButton.gameObject.SetActive(isInDeleteState);
        }

        public void SetEditButtonVisible(bool visible)
        {
            EditButton.gameObject.SetActive(visible);
        }

        public void SetSelected(bool selected)
        {
            SelectedHighlight.SetActive(selected);
        }

        public void SetVisible(bool visible)
        {
            // Hides or shows the whole widget, not just one part.
            gameObject.SetActive(visible);
        }
    }
}
