/*
 * Builds one toggle entry under 'Feature Toggles/' for each feature toggle key, each starting at
 * the toggle's current value.
 */
namespace BravoNor.Utilities
{
    /// <summary>
    /// Adds a switch for each known feature toggle to the debug menu.
    /// </summary>
    public class FeatureToggleDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public FeatureTogglesInterface FeatureToggles { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            foreach (string key in FeatureToggles.BuildKeyList())
            {
                FeatureToggle toggle = FeatureToggles.Get(key);
                // The closure holds this iteration's toggle object. Flipping the entry sets that
                // toggle's Enabled and then notifies its OnValueChanged listener, if it has one.
                entrySet.AddToggleEntry("Feature Toggles/" + key, toggle.Enabled, value =>
                {
                    toggle.Enabled = value;
                    if (toggle.OnValueChanged != null)
                    {
                        toggle.OnValueChanged(toggle);
                    }
                });
            }
        }
    }
}
