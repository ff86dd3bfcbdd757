/*
 * Turns destroyed-card game records into quest progress. Each record that passes every check in
 * IsRelevant adds exactly one step to the configured quest through RecordQuestProgressSignal.
 * Config and Trigger are public fields that the factory sets after injection, so both must be
 * assigned before any record is processed.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Quests;


namespace BravoNor.Game
{
    public class DestroyCardsQuestEventRecordProcessor : DataBagRecordProcessor
    {
        public DestroyCardsQuestEventConfig Config;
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
        public CardTypeUtils CardTypeUtils { private get; set; }
        
        public void ProcessRecord(DataBagRecord record)
        {
            if (IsRelevant(record))
            {
                RecordQuestProgressSignal.Dispatch(Config, 1);
            }
        }

        /// <summary>
        /// The &amp;&amp; chain short-circuits, so the trigger test runs first and the card lookups
        /// run only for records the trigger accepts. A record counts when the destroyed card is not
        /// the local player's, has exactly Config.Faction, and is a fighter card, and when the
        /// quest is active and can still progress.
        /// </summary>
        public bool IsRelevant(DataBagRecord record)
        {
            return  Trigger.ShouldTrigger(record) &&
                    QuestProvider.IsActive(Config.QuestId) &&
                    IsDestroyedCardNonLocal(record) &&
                    MatchesFaction(record) &&
                    IsDestroyedCardFighter(record) &&
                    QuestProgressUtils.CanProgress(Config.QuestId);
        }

        private bool IsDestroyedCardFighter(DataBagRecord destroyRecord)
        {
            int entityId = destroyRecord.GetValue(RecordKey.TargetID, -1);
            return CardTypeUtils.IsFighterCard(entityId);
        }

        private bool MatchesFaction(DataBagRecord destroyRecord)
        {
            int entityId = destroyRecord.GetValue(RecordKey.TargetID, -1);
            // There is no FactionType.All case here, so the card's faction must equal the
            // configured faction exactly.
            return EntityModel.GetEntityById(entityId).GetFaction() == Config.Faction;
        }

        private bool IsDestroyedCardNonLocal(DataBagRecord destroyRecord)
        {
            int entityId = destroyRecord.GetValue(RecordKey.TargetID, -1);
            return !GameModel.IsLocalPlayersCard(entityId);
        }

        /// <summary>
        /// Lets the caller filter by record type before ProcessRecord; the decision is left
        /// entirely to the trigger.
        /// </summary>
        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }
    }
}
