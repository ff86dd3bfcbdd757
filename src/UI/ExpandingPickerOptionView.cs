using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// One option of an expanding picker; subclasses decide how it shows its image and state.
    /// </summary>
    public abstract class ExpandingPickerOptionView : MonoBehaviour
    {
        public abstract Signal TapSignal { get; }

        public abstract void SetImage(Sprite sprite);

        public abstract void SetEnabled(bool isEnabled);

        public abstract void SetNew(bool isNew);
    }
}
