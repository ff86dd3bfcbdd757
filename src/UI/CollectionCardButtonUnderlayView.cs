/*
 * Keeps one lazily created Button per ButtonStyleType under this object and turns each button's
 * click into ButtonTappedSignal with its style. SetButtons hides every button made so far, then
 * shows only the requested styles, creating any that are missing, and records the request in
 * ShownButtons.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI
{
    /// <summary>
    /// The row of action buttons shown under a tapped card. Each style has one button, named after
    /// the underlay and the style; only the styles last set are shown.
    /// </summary>
    public class CollectionCardButtonUnderlayView : MonoBehaviour
    {
        public enum ButtonStyleType
        {
            Add,
            Remove,
            CantAdd,
            CantRemove,
            Info
        }

        public readonly Signal<ButtonStyleType> ButtonTappedSignal = new Signal<ButtonStyleType>();

        private readonly Dictionary<ButtonStyleType, Button> Buttons = new Dictionary<ButtonStyleType, Button>();

        /// <summary>
        /// Starts empty; afterwards it is the very array last passed to SetButtons, not a copy.
        /// </summary>
        public ButtonStyleType[] ShownButtons { get; private set; } = new ButtonStyleType[0];

        public bool IsVisible
        {
            get { return gameObject.activeSelf; }
        }

        public void SetVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// An empty array hides every button; a repeated style just activates the same button
        /// twice.
        /// </summary>
        public void SetButtons(ButtonStyleType[] styles)
        {
            ShownButtons = styles;
            foreach (Button button in Buttons.Values)
            {
                button.gameObject.SetActive(false);
            }
            foreach (ButtonStyleType style in styles)
            {
                GetButton(style).gameObject.SetActive(true);
            }
        }

        public Button GetButton(ButtonStyleType style)
        {
            Button button;
            // Made on first request, e.g. an underlay named Underlay and style Info gives a child
            // called Underlay_Info; later calls return the cached one.
            if (!Buttons.TryGetValue(style, out button))
            {
                var buttonObject = new GameObject(name + "_" + style);
                buttonObject.transform.SetParent(transform, false);
                button = buttonObject.AddComponent<Button>();
                // style is this call's parameter, so each button's listener dispatches its own
                // style.
                button.onClick.AddListener(() => ButtonTappedSignal.Dispatch(style));
                Buttons[style] = button;
            }
            return button;
        }
    }
}
