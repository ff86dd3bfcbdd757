/*
 * Lists cards by name and dispatches PickedCardSignal with the int paired with the chosen name.
 * Like the level picker, it builds child notifier nodes for the uGUI menu and draws a scrolling
 * list of buttons in DrawControls for the legacy GUI. UpdateCardNamesAndRecords swaps in a new
 * list and rebuilds the children to match.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class PickCardDebugEntryNode : DebugEntryNode
    {
        public PickCardDebugEntryNode()
        {
            PickedCardSignal = new Signal<int>();
            // Starting from an empty list lets DrawControls run with no cards before any update.
            CardNamesAndGuids = new List<KeyValuePair<string, int>>();
        }

        public PickCardDebugEntryNode(List<KeyValuePair<string, int>> cardNamesAndRecords)
        {
            PickedCardSignal = new Signal<int>();
            UpdateCardNamesAndRecords(cardNamesAndRecords);
        }
        
        public Signal<int> PickedCardSignal { get; private set; }
        
        private List<KeyValuePair<string, int>> CardNamesAndGuids;
        private Vector2 ControlsScrollPos;
        
        public void UpdateCardNamesAndRecords(List<KeyValuePair<string, int>> cardNamesAndRecords)
        {
            // Every existing child is removed first, so repeated updates do not pile up duplicate
            // buttons.
            Children.Clear();
            // The caller's list object itself is stored, so later edits to it show in DrawControls
            // but reach Children only on the next update.
            CardNamesAndGuids = cardNamesAndRecords;
            AddChildrenForUguiMenuRenderer();
        }
        
        private void AddChildrenForUguiMenuRenderer()
        {
            foreach (var cardNamesAndGuid in CardNamesAndGuids)
            {
                // The per-iteration copy gives each click handler its own pair.
                var selectedCardNameAndGuid = cardNamesAndGuid;
                var notifierDebugEntry = new NotifierDebugEntryNode
                {
                    Depth = Depth + 1,
                    Parent = this,
                    Name = cardNamesAndGuid.Key
                };
                
                // When the user clicks the button, then fire the picked card event
                notifierDebugEntry.Clicked.AddListener(() =>
                {
                    PickedCardSignal.Dispatch(selectedCardNameAndGuid.Value);
                });
                
                Children.Add(notifierDebugEntry);
            }
        }

        public override bool Draw(bool active)
        {
            // Returning the click tells the renderer not to expand the children in the frame the
            // button is pressed.
            var buttonActive = GUILayout.Button(FormattedName(active), GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
            return buttonActive;
        }

        public override void DrawControls()
        {
            ControlsScrollPos = GUILayout.BeginScrollView(ControlsScrollPos);
            var layoutOption = GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight);
            foreach (var cardName in CardNamesAndGuids)
            {
                if (GUILayout.Button(cardName.Key, layoutOption))
                {
                    // Dispatches the int paired with the name, not the name itself.
                    PickedCardSignal.Dispatch(cardName.Value);
                }
            }
            GUILayout.EndScrollView();
        }
    }
}
