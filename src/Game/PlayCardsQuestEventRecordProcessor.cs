/*
 * Turns played-card records into quest progress: each record whose type the Trigger accepts is
 * checked against the quest config, and every record that passes all checks adds exactly 1 to the
 * configured quest through RecordQuestProgressSignal. The checks run in a fixed order and stop at
 * the first one that fails, so the later lookups (entity, sun cost, card type) run only for active
 * quests and cards owned by the local player. In the config, a negative Subtype, MinCost or
 * MaxCost, or a Faction of Invalid, turns that filter off.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using BravoNor.Engine.Records;
using BravoNor.Quests;

namespace BravoNor.Game
{
    public class PlayCardsQuestEventRecordProcessor : DataBagRecordProcessor
    {
        public PlayCardsQuestEventConfig Config;

        public GameEventTrigger Trigger;

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public SunCostCalculator SunCostCalculator { private get; set; }

        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }


        /// <summary>
        /// The record processing pipeline can call this to route only the record types the Trigger
        /// cares about to ProcessRecord.
        /// </summary>
        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (IsRelevant(record))
            {
                RecordQuestProgressSignal.Dispatch(Config, 1);
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits from left to right, so the cheap trigger and
        /// quest-state checks come before the entity lookups in MatchesCriteria.
        /// QuestProgressUtils.CanProgress is checked last.
        /// </summary>
        public bool IsRelevant(DataBagRecord record)
        {
            return Trigger.ShouldTrigger(record) && QuestProvider.IsActive(Config.QuestId) && IsLocalPlayersCard(record) && IsLocalFactionCompatibleWithConfig() && MatchesCriteria(record) && QuestProgressUtils.CanProgress(Config.QuestId);
        }

        /// <summary>
        /// FactionType.Invalid in the config acts as "any faction". Any other value must equal the
        /// local player's faction.
        /// </summary>
        private bool IsLocalFactionCompatibleWithConfig()
        {
            return Config.Faction == FactionType.Invalid || Config.Faction == GameModel.GetLocalPlayerFaction();
        }

        private bool MatchesCriteria(DataBagRecord playRecord)
        {
            // When the record has no PlayedCardId, -1 is used as the id. The same id feeds all
            // four filters.
            int value = playRecord.GetValue(RecordKey.PlayedCardId, -1);
            return MatchesSubtype(value) && MatchesMaxCost(value) && MatchesMinCost(value) && MatchesFighterOrEffect(value);
        }

        private bool IsLocalPlayersCard(DataBagRecord playRecord)
        {
            int playedCardId = playRecord.GetValue(RecordKey.PlayedCardId, -1);
            return GameModel.IsLocalPlayersCard(playedCardId);
        }

        private bool MatchesSubtype(int playedCardId)
        {
            // A negative Subtype disables the subtype filter, so no entity lookup happens.
            if (Config.Subtype < 0)
            {
                return true;
            }

            Entity entityById = EntityModel.GetEntityById(playedCardId);
            return new SubtypeQuery { Subtype = Config.Subtype }.Matches(entityById, null);
        }

        private bool MatchesMaxCost(int playedCardId)
        {
            // For example, with MaxCost 4 a card whose calculated sun cost is 3 passes and one
            // costing 5 fails. A negative MaxCost passes every card without a lookup.
            if (Config.MaxCost >= 0)
            {
                Entity entityById = EntityModel.GetEntityById(playedCardId);
                SunCost component = entityById.GetComponent<SunCost>();
                // The cost comes from SunCostCalculator rather than from the raw component, so the
                // comparison uses the calculated value.
                int sunCost = SunCostCalculator.CalculateSunCost(component);
                return sunCost <= Config.MaxCost;
            }

            return true;
        }

        private bool MatchesMinCost(int playedCardId)
        {
            // This is the lower bound that matches MatchesMaxCost. With MinCost 2 and MaxCost 4,
            // only cards costing 2 to 4 pass both checks.
            if (Config.MinCost >= 0)
            {
                Entity entityById = EntityModel.GetEntityById(playedCardId);
                SunCost component = entityById.GetComponent<SunCost>();
                int sunCost = SunCostCalculator.CalculateSunCost(component);
                return sunCost >= Config.MinCost;
            }

            return true;
        }

        private bool MatchesFighterOrEffect(int playedCardId)
        {
            // If both flags are set, a card must count as both a fighter and a burst card to pass.
            if (Config.FigtherOnly && !CardTypeUtils.IsFighterCard(playedCardId))
            {
                return false;
            }

            if (Config.EffectOnly && !CardTypeUtils.IsBurstCard(playedCardId))
            {
                return false;
            }

            return true;
        }
    }
}
