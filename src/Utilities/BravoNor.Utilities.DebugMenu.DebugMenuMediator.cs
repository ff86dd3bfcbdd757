/*
 * Keeps the menu's open state in the shared DebugMenuModel and rebuilds the whole tree from a
 * fresh root each time it is built. While the request signal is being dispatched, a flag holds
 * back per-batch redraws, so replies given inside the dispatch lead to a single redraw. Replies
 * given later each redraw on their own.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Progression;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Opens and closes the debug menu on the view's gesture. Opening asks every debug scope for
    /// its entries and files each one into the tree under its '/'-separated path; entries that
    /// arrive later, or a changed entry, redraw the open menu.
    /// </summary>
    public class DebugMenuMediator : Mediator
    {
        [Inject]
        public DebugMenuComponent View { private get; set; }

        [Inject]
        public DebugMenuModel DebugMenuModel { private get; set; }

        [Inject]
        public RequestDebugEntriesSignal RequestDebugEntriesSignal { private get; set; }

        [Inject]
        public AddDebugEntriesSignal AddDebugEntriesSignal { private get; set; }

        [Inject]
        public DebugEntryHasChangedSignal DebugEntryHasChangedSignal { private get; set; }

        [Inject]
        public ForceInitializeCheatsMenuSignal ForceInitializeCheatsMenuSignal { private get; set; }

        private DebugEntryNode Root;
        private bool RequestingEntries;

        public override void OnRegister()
        {
            View.ShowOrHideMenuGestureDetected.AddListener(HandleShowOrHideMenu);
            AddDebugEntriesSignal.AddListener(HandleEntriesAdded);
            // Both signals rebuild the tree; it is shown only if the menu is open, but the fresh
            // root still lets later entries attach.
            DebugEntryHasChangedSignal.AddListener(BuildMenu);
            ForceInitializeCheatsMenuSignal.AddListener(BuildMenu);
        }

        public override void OnRemove()
        {
            View.ShowOrHideMenuGestureDetected.RemoveListener(HandleShowOrHideMenu);
            AddDebugEntriesSignal.RemoveListener(HandleEntriesAdded);
            DebugEntryHasChangedSignal.RemoveListener(BuildMenu);
            ForceInitializeCheatsMenuSignal.RemoveListener(BuildMenu);
            // Clears the shared flag so the model does not report an open menu after this mediator
            // is gone.
            DebugMenuModel.DebugMenuOpen = false;
        }

        private void HandleShowOrHideMenu()
        {
            if (DebugMenuModel.DebugMenuOpen)
            {
                DebugMenuModel.DebugMenuOpen = false;
                View.HideMenu();
            }
            else
            {
                DebugMenuModel.DebugMenuOpen = true;
                BuildMenu();
            }
        }

        /// <summary>
        /// Entries are asked for afresh each time, so labels that show current values are rebuilt.
        /// </summary>
        private void BuildMenu()
        {
            // The new root discards every entry from the previous build.
            Root = new DebugEntryNode { Name = "Debug" };
            // Listeners that answer during Dispatch add their entries while the flag is set, so
            // the menu is shown once afterwards instead of once per batch.
            RequestingEntries = true;
            RequestDebugEntriesSignal.Dispatch();
            RequestingEntries = false;
            ShowMenuIfOpen();
        }

        private void HandleEntriesAdded(List<KeyValuePair<string, DebugEntryNode>> entries)
        {
            // Entries that arrive before the first build have no tree to join and are dropped.
            if (Root == null)
            {
                return;
            }
            foreach (var entry in entries)
            {
                AddEntry(entry.Key, entry.Value);
            }
            if (!RequestingEntries)
            {
                ShowMenuIfOpen();
            }
        }

        private void AddEntry(string path, DebugEntryNode node)
        {
            // For "Cheats/Gold/Add", the loop finds or creates the groups "Cheats" (depth 1) and
            // "Gold" (depth 2), and the node goes under "Gold" at depth 3 with the name "Add". A
            // path without '/' puts the node directly under the root.
            string[] names = path.Split('/');
            DebugEntryNode parent = Root;
            for (int i = 0; i < names.Length - 1; i++)
            {
                // Actionable nodes are skipped, so a group is never merged into a button of the
                // same name; the first matching group is reused.
                DebugEntryNode child = parent.Children.Find(c => !(c is ActionableEntryNode) && c.MatchedName(names[i]));
                if (child == null)
                {
                    child = new DebugEntryNode(parent) { Name = names[i], Depth = parent.Depth + 1 };
                    parent.Children.Add(child);
                }
                parent = child;
            }
            node.Parent = parent;
            node.Depth = parent.Depth + 1;
            // A node that already has a name keeps it, so the path's last segment is used only
            // when the name is null or empty.
            node.Name = string.IsNullOrEmpty(node.Name) ? names[names.Length - 1] : node.Name;
            // An entry sent again is appended beside the earlier one, not replaced.
            parent.Children.Add(node);
        }

        private void ShowMenuIfOpen()
        {
            if (DebugMenuModel.DebugMenuOpen)
            {
                View.ShowMenu(Root);
            }
        }
    }
}
