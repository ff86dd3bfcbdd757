/*
 * Holds feature toggles in a dictionary keyed by Key. Initialize fills it from a FeatureToggleList
 * and then announces the load, and the lookups read from it.
 */
using System.Collections.Generic;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Keeps the toggles of the list it is initialized with. An unknown key reads as disabled.
    /// </summary>
    public class FeatureToggles : FeatureTogglesInterface
    {
        [Inject]
        public FeatureTogglesLoadedSignal FeatureTogglesLoadedSignal { private get; set; }

        private readonly Dictionary<string, FeatureToggle> Toggles = new Dictionary<string, FeatureToggle>();

        public void Initialize(FeatureToggleList toggleList)
        {
            // Clearing first drops the toggles of an earlier list; a key repeated in the list
            // keeps its last toggle.
            Toggles.Clear();
            foreach (FeatureToggle toggle in toggleList.Toggles)
            {
                Toggles[toggle.Key] = toggle;
            }
            // Dispatched after the dictionary is filled, so listeners read the new toggles.
            FeatureTogglesLoadedSignal.Dispatch();
        }

        public bool IsEnabled(string key)
        {
            FeatureToggle toggle = Get(key);
            return toggle != null && toggle.Enabled;
        }

        public FeatureToggle Get(string key)
        {
            FeatureToggle toggle;
            // A null key returns null before the lookup, because Dictionary.TryGetValue throws on
            // null.
            return key != null && Toggles.TryGetValue(key, out toggle) ? toggle : null;
        }

        public List<string> BuildKeyList()
        {
            // A new list, so callers can keep it while the dictionary is reinitialized.
            return new List<string>(Toggles.Keys);
        }
    }
}
