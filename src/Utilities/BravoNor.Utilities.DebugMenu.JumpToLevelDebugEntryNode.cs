/*
 * Offers one button per progression node and dispatches UnlockToSignal with the node that was
 * chosen. It serves both renderers: child NotifierDebugEntryNodes for the uGUI menu, and a
 * scrolling list of buttons in DrawControls for the legacy GUI. Both paths dispatch the same node
 * objects, taken in list order.
 */
using System.Collections.Generic;
using BravoNor.Progression;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class JumpToLevelDebugEntryNode : DebugEntryNode
    {
        private readonly List<ProgressionNode> OrderedNodes;
        private Vector2 ControlsScrollPos;
        
        public JumpToLevelDebugEntryNode(List<ProgressionNode> orderedNodes)
        {
            UnlockToSignal = new Signal<ProgressionNode>();
            OrderedNodes = orderedNodes;
            // Children are built while Depth still holds its default of 0, so each child gets
            // Depth 1 and keeps it whatever depth this node is given later.
            AddChildrenForUguiMenuRenderer();
        }
        
        public Signal<ProgressionNode> UnlockToSignal { get; private set; }
        
        private void AddChildrenForUguiMenuRenderer()
        {
            foreach (var node in OrderedNodes)
            {
                // The per-iteration copy gives each click handler its own node to dispatch.
                var selectedProgressionNode = node;
                var notifierDebugEntry = new NotifierDebugEntryNode
                {
                    Depth = Depth + 1,
                    Parent = this,
                    Name = node.NodeId
                };
                
                // When the user clicks the button, then fire the unlock event
                notifierDebugEntry.Clicked.AddListener(() =>
                {
                    UnlockToSignal.Dispatch(selectedProgressionNode);
                });
                
                Children.Add(notifierDebugEntry);
            }
        }

        public override bool Draw(bool active)
        {
            var buttonActive = GUILayout.Button(FormattedName(active), GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
            // The click result is returned, so in the frame the button is pressed the renderer is
            // told not to expand the children.
            return buttonActive;
        }

        public override void DrawControls()
        {
            // IMGUI keeps no state between frames, so the scroll offset is kept in a field and
            // passed back each frame.
            ControlsScrollPos = GUILayout.BeginScrollView(ControlsScrollPos);
            var layoutOption = GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight);
            foreach (var node in OrderedNodes)
            {
                if (GUILayout.Button(node.NodeId, layoutOption))
                {
                    UnlockToSignal.Dispatch(node);
                }
            }
            GUILayout.EndScrollView();
        }
    }
}
