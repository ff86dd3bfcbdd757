/*
 * Turns the damage amount and faction set in the inspector into a
 * DoHeroDamageAsFactionQuestEventConfig for quest setup.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Do Damage As Faction")]
    public class DoHeroDamageAsFactionQuestEventComponent : QuestEventDataComponent
    {
        public int Damage;
        public FactionType Faction;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new DoHeroDamageAsFactionQuestEventConfig()
            {
                Damage = Damage,
                Faction = Faction,
            };
            // The trigger settings live on the object returned by GetTriggerConfig, so they are
            // assigned after the initializer: it uses Damage records with the TransientModel
            // trigger type.
            config.GetTriggerConfig().RecordType = RecordType.Damage;
            config.GetTriggerConfig().Type = GameEventTriggerType.TransientModel;
            return config;
        }
    }
}
