/*
 * Builds a FeatureUnlockQuestEventConfig from the inspector by copying the number of games played
 * that fulfills it, and leaves the trigger settings unchanged.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Feature Unlock")]
    public class FeatureUnlockQuestEventComponent : QuestEventDataComponent
    {
        public int GamesPlayedToFulfill;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new FeatureUnlockQuestEventConfig
            {
                GamesPlayedToFulfill = GamesPlayedToFulfill
            };
            return config;
        }
    }
}
