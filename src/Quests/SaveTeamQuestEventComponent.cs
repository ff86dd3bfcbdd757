/*
 * Supplies a SaveTeamQuestEventConfig with the inspector's Count, which defaults to 1 on a newly
 * added component.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Save Team")]
    public class SaveTeamQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 1;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new SaveTeamQuestEventConfig
            {
                Count = Count
            };

        }
    }
}
