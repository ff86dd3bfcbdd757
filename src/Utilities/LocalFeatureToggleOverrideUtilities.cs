/*
 * Stores per-feature toggle overrides in PlayerPrefs under the key featuretoggle_ followed by the
 * toggle key, with on saved as 1 and off as 0.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public static class LocalFeatureToggleOverrideUtilities
    {
        private const string PLAYER_PREFS_PREFIX = "featuretoggle_";
        private const int ON_VALUE  = 1;
        private const int OFF_VALUE = 0;

        public static bool HasOverride(string featureToggleKey)
        {
            return PlayerPrefs.HasKey(GetPrefsKey(featureToggleKey));
        }

        public static bool GetOverrideValue(string featureToggleKey)
        {
            // Any stored integer other than 1 reads as off, and a missing key also reads as 0, so
            // HasOverride must be checked first to tell off from absent.
            return PlayerPrefs.GetInt(GetPrefsKey(featureToggleKey)) == ON_VALUE;
        }

        public static void SetOverrideValue(string featureToggleKey, bool newValue)
        {
            PlayerPrefs.SetInt(GetPrefsKey(featureToggleKey), newValue ? ON_VALUE : OFF_VALUE);
        }

        public static void ClearOverrideValue(string featureToggleKey)
        {
            // After the key is deleted, HasOverride returns false, so the override is no longer
            // applied.
            PlayerPrefs.DeleteKey(GetPrefsKey(featureToggleKey));
        }

        private static string GetPrefsKey(string featureToggleKey)
        {
            return PLAYER_PREFS_PREFIX + featureToggleKey;
        }
    }
}
