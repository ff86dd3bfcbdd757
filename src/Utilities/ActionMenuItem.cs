/*
 * Debug menu row that runs an action when clicked: base selection handling runs first, then the
 * node's click handler, then the label is read again from the node after the action has run.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Purchasing;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities {
  public class ActionMenuItem : BaseMenuItem {
    public ActionMenuItem(
        GameObject itemParent,
        GameObject menuLevelParent,
        ActionableEntryNode entryNode,
        UguiDebugMenuRenderer debugMenuRenderer)
        : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer) {
    }

    public override void OnSelected() {
      base.OnSelected();
      ((ActionableEntryNode)EntryNode).HandleClicked();
      Text.text = EntryNode.GetDisplayName();
    }
  }
}
