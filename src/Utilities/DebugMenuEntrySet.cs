using System;
using System.Collections.Generic;
using Assets.Scripts.Utilities;

namespace BravoNor.Utilities
{
    /// <summary>
    /// The entries one debug scope adds to the menu, each under a '/'-separated menu path.
    /// </summary>
    public class DebugMenuEntrySet
    {
        public readonly List<KeyValuePair<string, DebugEntryNode>> Entries = new List<KeyValuePair<string, DebugEntryNode>>();

        public void AddEntry(string path, DebugEntryNode node)
        {
            Entries.Add(new KeyValuePair<string, DebugEntryNode>(path, node));
        }

        public void AddActionEntry(string path, Action onClicked)
        {
            var node = new NotifierDebugEntryNode();
            node.Clicked.AddListener(onClicked);
            AddEntry(path, node);
        }

        public void AddToggleEntry(string path, bool currentValue, Action<bool> onValueChanged)
        {
            var node = new ToggleDebugEntryNode(currentValue);
            node.ValueChangedSignal.AddListener(onValueChanged);
            AddEntry(path, node);
        }

        /// <summary>
        /// The text is the path, so its last part is what the menu shows.
        /// </summary>
        public void AddInfoEntry(string text)
        {
            AddEntry(text, new InformationalEntryNode());
        }

        /// <summary>
        /// The starting value is set before the listener is added, so onValueChanged hears only
        /// changes made in the menu.
        /// </summary>
        public void AddIntDataEntry(string path, int currentValue, Action<int> onValueChanged, bool hideLabel)
        {
            var node = new IntDataDebugEntryNode { HideLabel = hideLabel };
            node.Data = currentValue;
            node.ValueChangedSignal.AddListener(onValueChanged);
            AddEntry(path, node);
        }

        public void AddInputFieldEntry(string path, ResourceInstantiator instantiator, string startingText, Action<string> onChanged)
        {
            AddEntry(path, new DebugInputFieldCanvasComponent(instantiator, onChanged, startingText));
        }
    }
}
