/*
 * Base for inspector-edited quest event components, each of which converts its fields into a
 * QuestEventConfig.
 */
using BravoNor.Core.Data;
using UnityEngine;

namespace BravoNor.Quests
{
    public abstract class QuestEventDataComponent : MonoBehaviour, QuestEventData
    {
        public abstract QuestEventConfig ToQuestEventConfig();
    }
}
