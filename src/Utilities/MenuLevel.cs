/*
 * Builds one column of the debug menu as a GameObject under the shared row of columns, and keeps
 * the items created for it. CreateMenuLevel makes the column with a vertical layout sized to the
 * renderer's layer width. It then picks an item class for each child node and subscribes to each
 * item's selected signal. HandleItemSelected tracks a single selected item per column. Destroy
 * tears down the items before the column object.
 */
using System.Collections.Generic;
using Assets.Scripts.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    /// <summary>
    /// One column of the debug menu: an item for each child of its entry. Selecting an item
    /// deselects the one selected before it, which closes that item's own column if it has one.
    /// </summary>
    public class MenuLevel
    {
        /// <summary>
        /// The column's own object; Destroy removes it after its items.
        /// </summary>
        private readonly GameObject LevelGameObject;
        private readonly List<BaseMenuItem> Items = new List<BaseMenuItem>();
        /// <summary>
        /// At most one per column; null until the first selection and again after Destroy.
        /// </summary>
        private BaseMenuItem SelectedItem;

        /// <summary>
        /// Only CreateMenuLevel in this class calls it, and it fills Items right after.
        /// </summary>
        private MenuLevel(GameObject levelGameObject)
        {
            LevelGameObject = levelGameObject;
        }

        /// <summary>
        /// parentMenuItem is passed unchanged to SubMenu and plain BaseMenuItem children; DrawTree
        /// passes null for the root column.
        /// </summary>
        public static MenuLevel CreateMenuLevel(GameObject menuLevelParent, DebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer, SubMenu parentMenuItem)
        {
            var levelGameObject = new GameObject("Menu Level: " + entryNode.Name);
            levelGameObject.transform.SetParent(menuLevelParent.transform, false);
            UguiDebugMenuRenderer.AddTopLeftRectTransform(levelGameObject);
            VerticalLayoutGroup layout = levelGameObject.AddComponent<VerticalLayoutGroup>();
            layout.childForceExpandHeight = false;
            layout.childForceExpandWidth = true;
            // minWidth holds the column at MenuLayerWidth or wider, since the row of columns does
            // not force-expand child widths.
            levelGameObject.AddComponent<LayoutElement>().minWidth = debugMenuRenderer.MenuLayerWidth;

            var level = new MenuLevel(levelGameObject);
            foreach (DebugEntryNode child in entryNode.Children)
            {
                // Each item gets both this column as its own parent and menuLevelParent, the row
                // that holds all columns.
                BaseMenuItem item = CreateItem(levelGameObject, menuLevelParent, child, debugMenuRenderer, parentMenuItem);
                item.SelectedSignal.AddListener(level.HandleItemSelected);
                level.Items.Add(item);
            }
            return level;
        }

        /// <summary>
        /// The checks run in order and the first match wins, so a node of two tested types becomes
        /// the earlier item kind. A non-leaf node of none of the three types becomes a SubMenu, and
        /// any other leaf becomes a plain BaseMenuItem.
        /// </summary>
        private static BaseMenuItem CreateItem(GameObject itemParent, GameObject menuLevelParent, DebugEntryNode node, UguiDebugMenuRenderer debugMenuRenderer, SubMenu parentMenuItem)
        {
            if (node is DebugInputFieldCanvasComponent)
            {
                return new CanvasComponentsMenuItem(itemParent, menuLevelParent, (DebugInputFieldCanvasComponent)node, debugMenuRenderer);
            }
            if (node is ActionableEntryNode)
            {
                return new ActionMenuItem(itemParent, menuLevelParent, (ActionableEntryNode)node, debugMenuRenderer);
            }
            if (node is AbstractDataDebugEntryNode)
            {
                return new IncrementableDataMenuItem(itemParent, menuLevelParent, (AbstractDataDebugEntryNode)node, debugMenuRenderer);
            }
            if (!node.IsLeaf)
            {
                return new SubMenu(itemParent, menuLevelParent, node, debugMenuRenderer, parentMenuItem);
            }
            return new BaseMenuItem(itemParent, menuLevelParent, node, debugMenuRenderer, parentMenuItem);
        }

        /// <summary>
        /// Reselecting the current item does not deselect it: selecting A then B calls
        /// A.OnDeselected once, while selecting B again calls nothing.
        /// </summary>
        private void HandleItemSelected(BaseMenuItem item)
        {
            if (SelectedItem != null && SelectedItem != item)
            {
                SelectedItem.OnDeselected();
            }
            SelectedItem = item;
        }

        /// <summary>
        /// Items are destroyed first, then the list and the selection are cleared, and last the
        /// column's GameObject is removed.
        /// </summary>
        public void Destroy()
        {
            foreach (BaseMenuItem item in Items)
            {
                item.Destroy();
            }
            Items.Clear();
            SelectedItem = null;
            Object.Destroy(LevelGameObject);
        }
    }
}
