/*
 * Creates a GainCardsQuestEventConfig from the Count set in the inspector, without changing any
 * trigger settings on the config.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Gain Cards")]
    public class GainCardsQuestEventComponent : QuestEventDataComponent
    {
        public int Count;
        public FactionType Faction;
        public override QuestEventConfig ToQuestEventConfig()
        {
            return new GainCardsQuestEventConfig
            {
                Count = Count
            };
        }
    }
}
