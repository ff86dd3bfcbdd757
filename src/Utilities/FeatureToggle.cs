using System;

namespace BravoNor.Utilities
{
    /// <summary>
    /// One named feature switch. Whoever changes Enabled invokes OnValueChanged.
    /// </summary>
    [Serializable]
    public class FeatureToggle
    {
        public string Key;
        public bool Enabled;

        [NonSerialized]
        public Action<FeatureToggle> OnValueChanged;
    }
}
