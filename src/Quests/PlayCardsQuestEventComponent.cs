/*
 * Copies the play-cards filter fields set in the inspector into a PlayCardsQuestEventConfig and
 * sets the config's trigger type to NewCards.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Play Cards")]
    public class PlayCardsQuestEventComponent : QuestEventDataComponent
    {
        public int Count;
        /// <summary>
        /// Subtype, MaxCost and MinCost default to -1 and are passed to the config exactly as set,
        /// with no checks in this component.
        /// </summary>
        public int Subtype = -1;
        public int MaxCost = -1;
        public int MinCost = -1;
        public bool FigtherOnly;
        public bool EffectOnly;
        public bool NeedsSubtype;
        public FactionType Faction;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new PlayCardsQuestEventConfig
            {
                Count = Count,
                Subtype = Subtype,
                MaxCost = MaxCost,
                MinCost = MinCost,
                FigtherOnly = FigtherOnly,
                EffectOnly = EffectOnly,
                Faction = Faction
            };
            // Assigned after construction because the trigger settings live on the object returned
            // by GetTriggerConfig.
            config.GetTriggerConfig().Type = GameEventTriggerType.NewCards;
            return config;
        }
    }
}
