/*
 * A Unity component that turns a count and a faction into a DestroyCardsQuestEventConfig. Count
 * starts at 0 here, not 1 as in the other quest event components.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Destroy Cards")]
    public class DestroyCardsQuestEventComponent : QuestEventDataComponent
    {
        public int Count = 0;
        public FactionType Faction;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new DestroyCardsQuestEventConfig
            {
                Count = Count,
                Faction =  Faction
            };

            // The record type and trigger type are written onto the object that GetTriggerConfig
            // returns, after the config is built.
            var triggerConfig = config.GetTriggerConfig();

            triggerConfig.RecordType = PlayerCardDestroyedRecord.TYPE;
            triggerConfig.Type = GameEventTriggerType.DestroyedCard;

            return config;
        }
    }
}
