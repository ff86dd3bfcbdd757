/*
 * Turns damage records into quest progress for damage dealt to the opposing hero. When IsRelevant
 * passes, the record's DamageAmount is dispatched as progress for the configured quest. Config and
 * Trigger are set by the factory after injection.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Quests;


namespace BravoNor.Game
{
    public class DoHeroDamageAsFactionQuestEventRecordProcessor : DataBagRecordProcessor
    {
        public DoHeroDamageAsFactionQuestEventConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }

        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        
        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (IsRelevant(record))
            {
                // Progress equals the damage dealt: a 4-damage hit adds 4, and a record without
                // DamageAmount adds 0.
                int damageAmount = record.GetValue(RecordKey.DamageAmount, 0);
                RecordQuestProgressSignal.Dispatch(Config, damageAmount);
            }
        }

        private bool IsRelevant(DataBagRecord record)
        {
            // Short-circuits in this order: trigger match, active quest, a local card as the
            // causer, the opponent's player entity as the target, a matching faction, then whether
            // the quest can still progress.
            return  Trigger.ShouldTrigger(record) &&
                    QuestProvider.IsActive(Config.QuestId) &&
                    IsDamageSourceLocal(record) &&
                    IsDamageTargetOpponentPlayer(record) &&
                    IsLocalFactionCompatibleWithConfig() &&
                    QuestProgressUtils.CanProgress(Config.QuestId);
        }

        /// <summary>
        /// FactionType.All accepts any local faction. Otherwise the local player's faction must
        /// equal Config.Faction.
        /// </summary>
        private bool IsLocalFactionCompatibleWithConfig()
        {
            return Config.Faction == FactionType.All || Config.Faction == GameModel.GetLocalPlayerFaction();
        }

        private bool IsDamageSourceLocal(DataBagRecord damageRecord)
        {
            int damageSourceEntityId = damageRecord.GetValue(RecordKey.CauserID, -1);
            return GameModel.IsLocalPlayersCard(damageSourceEntityId);
        }

        private bool IsDamageTargetOpponentPlayer(DataBagRecord damageRecord)
        {
            int damageTargetEntityId = damageRecord.GetValue(RecordKey.TargetID, -1);
            // The opponent is looked up from the local player's faction, so only a hit on that
            // opponent's player entity counts, not a hit on any of their cards.
            int opponentId = PlayerEntityFinder.GetOpponentId(GameModel.GetLocalPlayerFaction());
            return damageTargetEntityId == opponentId;
        }
    }
}
