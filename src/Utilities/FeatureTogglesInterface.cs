using System.Collections.Generic;

namespace BravoNor.Utilities
{
    public interface FeatureTogglesInterface
    {
        /// <summary>
        /// Must be called with the toggle list before IsEnabled or Get.
        /// </summary>
        void Initialize(FeatureToggleList toggleList);

        /// <summary>
        /// Wrapper method to check a feature toggle provided the key for it.
        /// </summary>
        /// <param name="key">The key of the feature toggle.</param>
        bool IsEnabled(string key);

        FeatureToggle Get(string key);
        /// <summary>
        /// Returns the keys of all known toggles.
        /// </summary>
        List<string> BuildKeyList();
    }
}
