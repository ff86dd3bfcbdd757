/*
 * When selected, builds a scrollable vertical list of the GameObjects the entry node returns and
 * hands it to the renderer as the entry details. The chain is listDetails, then Scroll Rect, then
 * a masked ViewPort, then Panel, each given a top-left RectTransform of half-screen size. The
 * panel grows with its rows through a ContentSizeFitter, so the scroll rect can move it, and each
 * listed object is reparented into its own placeholder row under the panel.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Purchasing;
using Assets.Scripts.Utilities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities {
  public class CanvasComponentsMenuItem : BaseMenuItem {

    public CanvasComponentsMenuItem(
        GameObject itemParent,
        GameObject menuLevelParent,
        DebugInputFieldCanvasComponent entryNode,
        UguiDebugMenuRenderer debugMenuRenderer)
        : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer) {
    }

    /// <summary>
    /// The base call runs ClearEntryDetails first, so the previous detail panel is gone before this
    /// one is shown.
    /// </summary>
    public override void OnSelected() {
      base.OnSelected();

      GameObject listDetails = new GameObject("Node List Details");
      var listDetail = UguiDebugMenuRenderer.AddTopLeftRectTransform(listDetails);
      listDetail.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();
      GameObject scrollRect = new GameObject("Scroll Rect");
      ScrollRect scroll = scrollRect.AddComponent<ScrollRect>();
      scroll.horizontal = false;
      scroll.vertical = true;
      scroll.scrollSensitivity = 30.0f;
      scrollRect.transform.SetParent(listDetails.transform, false);
      var scrollRectRect = UguiDebugMenuRenderer.AddTopLeftRectTransform(scrollRect);
      scrollRectRect.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

      GameObject viewport = new GameObject("ViewPort");
      viewport.transform.SetParent(scrollRect.transform, false);
      var viewportRect = UguiDebugMenuRenderer.AddTopLeftRectTransform(viewport);
      viewportRect.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();
      scroll.viewport = viewportRect;
      var image = viewport.AddComponent<Image>();
      // The near-transparent image gives the Mask a graphic to clip against while staying almost
      // invisible.
      image.color = new Color(0.0f, 0.0f, 0.0f, 0.01f);
      var mask = viewport.AddComponent<Mask>();

      GameObject panel = new GameObject("Panel");
      panel.transform.SetParent(viewport.transform, false);
      var panelRect = UguiDebugMenuRenderer.AddTopLeftRectTransform(panel);
      panelRect.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();
      var sizeFitter = panel.AddComponent<ContentSizeFitter>();
      // PreferredSize makes the panel height follow its rows, so a list taller than the viewport
      // becomes scrollable.
      sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

      var verticalLayout = panel.AddComponent<VerticalLayoutGroup>();
      verticalLayout.childAlignment = TextAnchor.UpperCenter;
      verticalLayout.spacing = 1 * DebugMenuRenderer.ScreenScale;
      verticalLayout.childForceExpandWidth = true;
      verticalLayout.childForceExpandHeight = false;

      // The ScrollRect moves this panel, clipped by the viewport set above.
      scroll.content = panelRect;

      var scrollRectLayout = scrollRect.AddComponent<LayoutElement>();
      // Keeps the scroll area at least one menu layer wide when it is placed inside a layout.
      scrollRectLayout.minWidth = DebugMenuRenderer.MenuLayerWidth;

      // The returned objects are reparented under the panel, so they leave their old place in the
      // hierarchy.
      var gameObjects = ((CanvasComponentDebugEntryNode)this.EntryNode).GetObjects();
      foreach (var gameObject in gameObjects) {
        this.CreateDetail(panel, gameObject);
      }
      this.DebugMenuRenderer.DisplayEntryDetails(listDetails);
    }

    /// <summary>
    /// Wraps one object in a fixed-size row; the row name is built from the object's ToString.
    /// </summary>
    private void CreateDetail(GameObject parent, GameObject detail) {
      GameObject detailObject = new GameObject("Detail: " + detail);
      detailObject.transform.SetParent(parent.transform, false);
      var detailObjectRect = detailObject.AddComponent<RectTransform>();
      detailObjectRect.sizeDelta = new Vector2(DebugMenuRenderer.MenuItemWidth, DebugMenuRenderer.MenuItemMinHeight);
      // The real objects are moved into their placeholder detailObject, not into the panel itself.
      // Each placeholder still takes up its own layout slot.
      detail.transform.SetParent(detailObject.transform, false);
    }
  }
}
