/*
 * Supplies an EditPowersQuestEventConfig whose Count comes from the inspector; a newly added
 * component starts with a Count of 1.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Edit Powers")]
    public class EditPowersQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 1;

        public override QuestEventConfig ToQuestEventConfig()
        {
            return new EditPowersQuestEventConfig
            {
                Count = Count
            };
        }
    }
}
