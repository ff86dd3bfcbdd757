/*
 * Builds one clickable row of the debug menu entirely from code-created uGUI components and tracks
 * its selected look. The constructor makes a GameObject under itemParent with a sliced grey button
 * and a vertical layout, plus a child text object sized from the renderer's width, minimum height
 * and screen scale. A click calls OnSelected, which clears the renderer's entry details,
 * dispatches SelectedSignal with this item, turns the label red and bold, and refreshes this label
 * and the parent's; OnDeselected restores white normal text. Subclasses override OnSelected and
 * call the base first.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Purchasing;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities {
  public class BaseMenuItem {
    /// <summary>
    /// Listeners receive the clicked item; it is dispatched before the label styling changes.
    /// </summary>
    public strange.extensions.signal.impl.Signal<BaseMenuItem> SelectedSignal = new strange.extensions.signal.impl.Signal<BaseMenuItem>();

    /// <summary>
    /// Font limits before scaling; at ScreenScale 2, auto sizing ranges from 20 to 48 and starts at
    /// 48.
    /// </summary>
    protected const int MIN_FONT_SIZE = 10;
    protected const int MAX_FONT_SIZE = 24;
    protected static readonly Color DefaultTextColor = Color.white;
    protected readonly GameObject ItemParent;
    protected readonly GameObject MenuLevelParent;
    protected GameObject ItemGameObject;
    protected TextMeshProUGUI Text;
    protected readonly DebugEntryNode EntryNode;
    protected readonly UguiDebugMenuRenderer DebugMenuRenderer;
    /// <summary>
    /// Row whose label is refreshed when this one is selected; null for rows built without a
    /// parent.
    /// </summary>
    protected readonly BaseMenuItem ParentMenuItem;

    public BaseMenuItem(GameObject itemParent, GameObject menuLevelParent, DebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer, BaseMenuItem parentMenuItem = null) {
      ItemParent = itemParent;
      MenuLevelParent = menuLevelParent;
      EntryNode = entryNode;
      DebugMenuRenderer = debugMenuRenderer;
      ParentMenuItem = parentMenuItem;
      ItemGameObject = new GameObject("Menu Item: " + entryNode.Name);
      // false keeps local values, so the row is placed by the parent rather than keeping a world
      // position.
      ItemGameObject.transform.SetParent(itemParent.transform, false);


      var rect = ItemGameObject.AddComponent<RectTransform>();
      rect.sizeDelta = new Vector2(debugMenuRenderer.MenuItemWidth, debugMenuRenderer.MenuItemMinHeight);

      var backgroundImage = ItemGameObject.AddComponent<Image>();
      backgroundImage.overrideSprite = debugMenuRenderer.DefaultButtonSprite;
      backgroundImage.color = Color.grey;
      backgroundImage.type = Image.Type.Sliced;

      var button = ItemGameObject.AddComponent<Button>();
      button.targetGraphic = backgroundImage;
      // Clicks go to the virtual OnSelected, so subclass overrides run.
      button.onClick.AddListener(OnSelected);

      var verticalLayout = ItemGameObject.AddComponent<VerticalLayoutGroup>();
      // Children keep their own height, so the LayoutElement minimum height set below decides the
      // row height while the width fills the row.
      verticalLayout.childForceExpandHeight = false;
      verticalLayout.childForceExpandWidth = true;

      var textGameObject = new GameObject("Text");
      textGameObject.transform.SetParent(button.transform, false);
      Text = textGameObject.AddComponent<TextMeshProUGUI>();
      Text.text = entryNode.GetDisplayName();
      Text.fontSizeMin = MIN_FONT_SIZE * debugMenuRenderer.ScreenScale;
      Text.fontSizeMax = MAX_FONT_SIZE * debugMenuRenderer.ScreenScale;
      Text.fontSize = MAX_FONT_SIZE * debugMenuRenderer.ScreenScale;
      // With auto sizing on, long labels shrink toward the minimum size before they overflow.
      Text.enableAutoSizing = true;
      Text.OverflowMode = TextOverflowModes.Overflow;
      Text.enableWordWrapping = true;
      Text.alignment = TextAlignmentOptions.MidlineLeft;
      Text.color = DefaultTextColor;
      Text.fontStyle = FontStyles.Normal;
      // Example: ScreenScale 2 gives a 10-unit margin on every side.
      var margin = 5.0f * debugMenuRenderer.ScreenScale;
      Text.margin = new Vector4(margin, margin, margin, margin);

      var textRect = textGameObject.GetComponent<RectTransform>();
      textRect.sizeDelta = DefaultButtonSize();

      var layoutElement = textGameObject.AddComponent<LayoutElement>();
      layoutElement.minHeight = debugMenuRenderer.MenuItemMinHeight;

    }
    public virtual void OnSelected() {
      DebugMenuRenderer.ClearEntryDetails();
      SelectedSignal.Dispatch(this);
      Text.color = Color.red;
      Text.fontStyle = FontStyles.Bold;
      this.RefreshText();
      if (ParentMenuItem != null) {
        ParentMenuItem.RefreshText();
      }
    }

    public virtual void OnDeselected() {
      Text.color = DefaultTextColor;
      Text.fontStyle = FontStyles.Normal;
    }

    /// <summary>
    /// Destroying the GameObject also removes the button and its click listener with it.
    /// </summary>
    public virtual void Destroy() {

      Object.Destroy(ItemGameObject);
    }

    public virtual void RefreshText() {
      Text.text = EntryNode.GetDisplayName();
    }

    protected Vector2 DefaultButtonSize() {
      return new Vector2(DebugMenuRenderer.MenuItemWidth, DebugMenuRenderer.MenuItemMinHeight);
    }
  }
}
