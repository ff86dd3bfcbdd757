/*
 * Unity component that holds the feature-unlock quest settings and returns that object itself as
 * its JSON representation.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Quests
{
    public class FeatureUnlockSettingsComponent : MonoBehaviour, JsonEnabledAssetProcessor
    {
        public FeatureUnlockQuestProgression FeatureUnlockQuestProgression;

        public object ToJsonObject()
        {
            return FeatureUnlockQuestProgression;
        }
    }
}
