using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Boolean entry that flips its own copy of the value on each click and dispatches the new
    /// value. The label pairs name and value, for example "Sound: True". The value is set only by
    /// the constructor and by clicks.
    /// </summary>
    public class ToggleDebugEntryNode : ActionableEntryNode
    {
        public Signal<bool> ValueChangedSignal { get; private set; }
        
        private bool CurrentValue;
        
        public ToggleDebugEntryNode(bool currentValue)
        {
            ValueChangedSignal = new Signal<bool>();
            CurrentValue = currentValue;
        }

        public override bool Draw(bool active)
        {
            var text = $"{Name}: {CurrentValue}";
            if (GUILayout.Button(text, GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight)))
            {
                HandleClicked();
            }
            return false;
        }

        public override void HandleClicked()
        {
            // The flip comes before the dispatch, so listeners receive the new value.
            CurrentValue = !CurrentValue;
            ValueChangedSignal.Dispatch(CurrentValue);
        }

        public override string GetDisplayName()
        {
            return $"{Name}: {CurrentValue}";
        }
    }
}
