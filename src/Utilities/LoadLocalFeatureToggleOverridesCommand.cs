using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Application;

namespace BravoNor.Utilities
{

    /// <summary>Applies the locally stored feature toggle overrides to the feature toggles </summary>
    public class LoadLocalFeatureToggleOverridesCommand : TimedCommand
    {
        [Inject] public FeatureTogglesInterface Toggles { private get; set; }

        protected override void OnExecute()
        {
            List<string> allKeys = Toggles.BuildKeyList();

            foreach (string eachKey in allKeys)
            {
                // Toggles with no stored override keep their codebase value and raise no event.
                if (LocalFeatureToggleOverrideUtilities.HasOverride(eachKey))
                {
                    bool newValue = LocalFeatureToggleOverrideUtilities.GetOverrideValue(eachKey);

                    FeatureToggle toggleInstance = Toggles.Get(eachKey);

                    // If the value changes from what we have defined in the codebase, re-set it and retrigger the value changed
                    if (newValue != toggleInstance.Enabled)
                    {
                        toggleInstance.Enabled = newValue;
                        toggleInstance.OnValueChanged?.Invoke(toggleInstance);
                    }
                }
            }
        }
    }
}
