/*
 * Builds and tears down the Unity UI for the debug menu. DrawTree makes an overlay canvas under
 * the menu component, a top-left horizontal row for the columns, an entry-details panel in that
 * row and the root MenuLevel; Disable destroys them again. MenuLevel reads MenuLayerWidth and the
 * static AddTopLeftRectTransform. ClearEntryDetails and DisplayEntryDetails swap what the details
 * panel shows.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Draws the debug entry tree with Unity UI: one column (MenuLevel) per open level, side by
    /// side, and a details panel that selected items fill.
    /// </summary>
    public class UguiDebugMenuRenderer : DebugRenderer
    {
        /// <summary>
        /// The menu draws over overlay canvases that have a lower sorting order.
        /// </summary>
        private const int CANVAS_SORTING_ORDER = 100;
        private const float REFERENCE_SCREEN_HEIGHT = 540f;
        private const int MENU_ITEM_WIDTH = 180;
        private const int MENU_ITEM_MIN_HEIGHT = 40;

        public Sprite DefaultButtonSprite { get; private set; }
        public float ScreenScale { get; private set; }
        public int MenuItemWidth { get; private set; }
        public int MenuItemMinHeight { get; private set; }
        public float MenuLayerWidth { get; private set; }

        private GameObject CanvasObject;
        private GameObject EntryDetails;
        private MenuLevel RootLevel;

        public UguiDebugMenuRenderer(Sprite defaultButtonSprite)
        {
            DefaultButtonSprite = defaultButtonSprite;
            // Sizes scale with screen height relative to 540 but never drop below 1x. A
            // 1080-pixel-high screen gives 2, so items are 360 wide and at least 80 high; a
            // 480-pixel screen gives 1, not 0.89.
            ScreenScale = Mathf.Max(1f, Screen.height / REFERENCE_SCREEN_HEIGHT);
            MenuItemWidth = (int)(MENU_ITEM_WIDTH * ScreenScale);
            MenuItemMinHeight = (int)(MENU_ITEM_MIN_HEIGHT * ScreenScale);
            // A column is exactly as wide as one item.
            MenuLayerWidth = MenuItemWidth;
        }

        /// <summary>
        /// Drawing again first removes what an earlier call drew.
        /// </summary>
        public void DrawTree(DebugMenuComponent menu, DebugEntryNode root)
        {
            // Without this, a second DrawTree would leave the old canvas and columns in place.
            Disable();

            CanvasObject = new GameObject("Debug Menu");
            CanvasObject.transform.SetParent(menu.transform, false);
            Canvas canvas = CanvasObject.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            canvas.sortingOrder = CANVAS_SORTING_ORDER;
            // The raycaster lets the canvas receive clicks and other UI events on its items.
            CanvasObject.AddComponent<GraphicRaycaster>();

            var levels = new GameObject("Menu Levels");
            levels.transform.SetParent(CanvasObject.transform, false);
            AddTopLeftRectTransform(levels);
            HorizontalLayoutGroup levelsLayout = levels.AddComponent<HorizontalLayoutGroup>();
            levelsLayout.childForceExpandHeight = false;
            // Columns keep their own widths rather than sharing out the canvas, relying on each
            // MenuLevel's LayoutElement minimum.
            levelsLayout.childForceExpandWidth = false;

            EntryDetails = new GameObject("Entry Details");
            EntryDetails.transform.SetParent(levels.transform, false);
            // The panel is sized to half the screen at draw time.
            AddTopLeftRectTransform(EntryDetails).sizeDelta = HalfScreenSize();

            RootLevel = MenuLevel.CreateMenuLevel(levels, root, this, null);
            // The details panel stays the last column, right of every open level.
            EntryDetails.transform.SetAsLastSibling();
        }

        public void Disable()
        {
            // RootLevel.Destroy removes its items and column first; destroying the canvas then
            // removes the rest, including the details panel.
            if (RootLevel != null)
            {
                RootLevel.Destroy();
                RootLevel = null;
            }
            if (CanvasObject != null)
            {
                Object.Destroy(CanvasObject);
                CanvasObject = null;
            }
        }

        public void ClearEntryDetails()
        {
            if (EntryDetails == null)
            {
                return;
            }
            // Object.Destroy is deferred to the end of the frame, so destroying children while
            // iterating the transform does not disturb the loop.
            foreach (Transform child in EntryDetails.transform)
            {
                Object.Destroy(child.gameObject);
            }
        }

        public void DisplayEntryDetails(GameObject details)
        {
            // Needs DrawTree to have run first. worldPositionStays false keeps the details' local
            // layout. The panel is moved last again because a column added to the row after the
            // draw would otherwise sit to its right.
            details.transform.SetParent(EntryDetails.transform, false);
            EntryDetails.transform.SetAsLastSibling();
        }

        /// <summary>
        /// Anchors and pivot at the top-left corner, so children lay out from there.
        /// </summary>
        public static RectTransform AddTopLeftRectTransform(GameObject gameObject)
        {
            RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
            if (rectTransform == null)
            {
                rectTransform = gameObject.AddComponent<RectTransform>();
            }
            // (0,1) is the top-left corner in Unity's normalized anchor space, where y grows
            // upward.
            rectTransform.anchorMin = new Vector2(0, 1);
            rectTransform.anchorMax = new Vector2(0, 1);
            rectTransform.pivot = new Vector2(0, 1);
            return rectTransform;
        }

        /// <summary>
        /// Measured in screen pixels, e.g. 960 by 540 on a 1920 by 1080 screen.
        /// </summary>
        public static Vector2 HalfScreenSize()
        {
            return new Vector2(Screen.width / 2f, Screen.height / 2f);
        }
    }
}
