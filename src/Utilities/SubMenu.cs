/*
 * A debug-menu item that opens a child MenuLevel when it is selected and destroys that level when
 * it is deselected or destroyed.
 */
using LanroNix.Utilities;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class SubMenu : BaseMenuItem
    {
        private MenuLevel Menu;

        public SubMenu(GameObject itemParent, GameObject menuLevelParent, DebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer, SubMenu parentMenuItem = null)
            : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer, parentMenuItem)
        {
        }

        public override void OnSelected()
        {
            // Selecting an item whose level is already open does nothing, so no second level is
            // created and base.OnSelected is not repeated.
            if (Menu != null)
            {
                return;
            }

            base.OnSelected();

            Menu = MenuLevel.CreateMenuLevel(MenuLevelParent, EntryNode, DebugMenuRenderer, this);
        }

        public override void OnDeselected()
        {
            // Expects Menu to exist, that is, a matching earlier OnSelected.
            base.OnDeselected();

            Menu.Destroy();
            Menu = null;
        }

        public override void Destroy()
        {
            if (Menu != null)
            {
                Menu.Destroy();
            }

            base.Destroy();
        }
    }
}
