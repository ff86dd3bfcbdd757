/*
 * Builds a ReachPvPRankQuestEventConfig from the inspector by copying the rank to reach, and
 * leaves the trigger settings untouched.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Reach Pvp Rank")]
    public class ReachPvPRankQuestEventComponent : QuestEventDataComponent
    {
        public int Rank;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new ReachPvPRankQuestEventConfig
            {
                Rank = Rank
            };
            return config;
        }
    }
}
