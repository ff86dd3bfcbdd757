using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// A numeric stepper that raises ValueChangedSignal on every assignment.
    /// </summary>
    public abstract class DataDebugEntryNode<T> : AbstractDataDebugEntryNode
    {
        public bool HideLabel { get; set; }
        
        public Signal<T> ValueChangedSignal { get; private set; }

        /// <summary>
        /// Holding private field rather than auto property to enable dispatching the
        /// Data changed event.
        /// </summary>
        private T DataField;
        
        /// <summary>
        /// Get the current value of the datum. Can be set in debug cheat menu.
        /// </summary>
        public T Data
        {
            get { return DataField; }
            set
            {
                DataField = value;
                // Dispatches even when the new value equals the old one.
                ValueChangedSignal.Dispatch(DataField);
            }
        }

        protected DataDebugEntryNode()
        {
            ValueChangedSignal = new Signal<T>();
        }

        /// <summary>
        /// The label shows both the name and the value, so any change shows up on the next redraw.
        /// Always returns false.
        /// </summary>
        public override bool Draw(bool active)
        {
            var text = HideLabel ? $"{Data}" : $"{Name}:\n {Data}";
            GUILayout.Box(text, GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
            GUILayout.BeginHorizontal(GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
            if (GUILayout.Button("+", GUILayout.ExpandHeight(true)))
            {
                Increment();
            }
            if (GUILayout.Button("-", GUILayout.ExpandHeight(true)))
            {
                Decrement();
            }
            GUILayout.EndHorizontal();
            return false;
        }

        public override string GetDisplayName()
        {
            return HideLabel ? $"{Data}" : $"{Name}:\n {Data}";
        }
    }
}
