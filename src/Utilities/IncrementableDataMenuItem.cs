/*
 * Builds a debug-menu detail panel for a numeric data entry. When the item is selected it creates
 * a row of four buttons that step the entry down or up by 5 or 1, and hands the row to the menu
 * renderer for display. Each click calls the entry node's Decrement or Increment and then
 * RefreshText, so the displayed text follows the value. Every button is assembled in code from a
 * GameObject with Image, Button, layout and TextMeshPro components.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class IncrementableDataMenuItem : BaseMenuItem
    {
        public IncrementableDataMenuItem(GameObject itemParent, GameObject menuLevelParent,
            AbstractDataDebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer)
            : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer)
        {
        }

        public override void OnSelected()
        {
            base.OnSelected();

            var container = new GameObject("Incrementable Node Details");
            // The panel is sized to half the screen, and its horizontal layout centers the buttons
            // without stretching them, so each keeps the square size its LayoutElement asks for.
            RectTransform rectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(container);
            rectTransform.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

            HorizontalLayoutGroup buttonParentLayout = container.AddComponent<HorizontalLayoutGroup>();
            buttonParentLayout.childForceExpandHeight = false;
            buttonParentLayout.childForceExpandWidth = false;
            buttonParentLayout.childAlignment = TextAnchor.MiddleCenter;

            // Create the necessary buttons
            CreateButton(container, "-5", () => Decrement(5));
            // Buttons are added left to right, so the row reads -5, -, +, +5.
            CreateButton(container, "-", () => Decrement(1));
            CreateButton(container, "+", () => Increment(1));
            CreateButton(container, "+5", () => Increment(5));

            DebugMenuRenderer.DisplayEntryDetails(container);
            return;
        }

        /// <summary>
        /// EntryNode is cast back to the node type passed to the constructor to reach Decrement,
        /// and RefreshText runs after each change so the shown text stays current.
        /// </summary>
        private void Decrement(int amount)
        {
            ((AbstractDataDebugEntryNode)EntryNode).Decrement(amount);
            RefreshText();
            return;
        }

        private void Increment(int amount)
        {
            ((AbstractDataDebugEntryNode)EntryNode).Increment(amount);
            RefreshText();
            return;
        }

        private void CreateButton(GameObject parent, string buttonText, UnityAction onClick)
        {
            // Create the button root object, and position it within by the parent
            var buttonContainer = new GameObject($"Detail button: {buttonText}");
            // Passing false keeps the new object's local position and scale instead of adjusting
            // them to preserve its world position.
            buttonContainer.transform.SetParent(parent.transform, false);
            // Buttons are square with a side twice the menu's minimum item height; a minimum
            // height of 40 gives 80 by 80.
            int buttonSize = DebugMenuRenderer.MenuItemMinHeight * 2;
            RectTransform rectTransform = buttonContainer.AddComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(buttonSize, buttonSize);

            // Add an image to create a visual background
            Image containerImage = buttonContainer.AddComponent<Image>();
            // The Sliced type stretches only the sprite's centre, so its borders keep their size
            // at any button size.
            containerImage.overrideSprite = DebugMenuRenderer.DefaultButtonSprite;
            containerImage.color = Color.grey;
            containerImage.type = Image.Type.Sliced;

            // Add the functional part of the button
            Button buttonController = buttonContainer.AddComponent<Button>();
            // targetGraphic lets the Button tint the grey image for its pressed and highlighted
            // states.
            buttonController.targetGraphic = containerImage;
            buttonController.onClick.AddListener(onClick);

            // Create the text that goes on the button itself, setting the global menu text style
            VerticalLayoutGroup layoutGroup = buttonContainer.AddComponent<VerticalLayoutGroup>();
            layoutGroup.childForceExpandHeight = false;
            layoutGroup.childForceExpandWidth = false;
            layoutGroup.childAlignment = TextAnchor.MiddleCenter;

            var textContainer = new GameObject("Text");
            textContainer.transform.SetParent(buttonController.transform, false);

            TextMeshProUGUI itemText = textContainer.AddComponent<TextMeshProUGUI>();
            itemText.text = buttonText;
            // Auto-sizing is on, so the final size is picked between fontSizeMin and fontSizeMax.
            // With ScreenScale 1 that range is 20 to 48, and the fontSize of 24 is only the
            // starting value.
            itemText.fontSizeMin = 10f * DebugMenuRenderer.ScreenScale * 2;
            itemText.fontSizeMax = 24f * DebugMenuRenderer.ScreenScale * 2;
            itemText.fontSize = 24f * DebugMenuRenderer.ScreenScale;
            itemText.enableAutoSizing = true;

            itemText.OverflowMode = TextOverflowModes.Overflow;
            itemText.enableWordWrapping = true;

            itemText.alignment = TextAlignmentOptions.Center;
            itemText.color = DefaultTextColor;
            itemText.fontStyle = FontStyles.Normal;
            RectTransform textRect = textContainer.GetComponent<RectTransform>();
            textRect.sizeDelta = new Vector2(buttonSize, buttonSize);

            // Add a layout element to ensure this button has a proper position/size
            LayoutElement containerLayout = buttonContainer.AddComponent<LayoutElement>();
            // The parent horizontal layout does not force children to expand, so it uses these
            // preferred sizes.
            containerLayout.preferredHeight = buttonSize;
            containerLayout.preferredWidth = buttonSize;
        }
    }
}
