/*
 * A Unity component whose only setting is Count, which ToQuestEventConfig copies into a new
 * AutoBuildDeckQuestEventConfig each time it is called.
 */
using BravoNor.Core.Data;
using UnityEngine;
using UnityEngine.Serialization;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Use Auto Deck Builder")]
    public class AutoBuildDeckQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 1;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new AutoBuildDeckQuestEventConfig()
            {
                Count = Count,
            };
        }
    }

}
