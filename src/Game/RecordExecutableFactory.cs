/*
 * Turns engine records into executables. After injection, a table maps each record type to a
 * handler that asks the injector for a processor and passes it the record. CreateExecutable looks
 * up the handler by the record's type and wraps both in a RecordExecutable, which does nothing
 * when either is null.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Game;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Engine.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    /// <summary>
    /// Routes each record to the processor of its type.
    /// </summary>
    public class RecordExecutableFactory : ExecutableFactory
    {
        /// <summary>
        /// Keyed by record type, with one handler per type, since assigning through the indexer
        /// replaces any earlier entry for the same key.
        /// </summary>
        private readonly Dictionary<RecordType, Action<DataBagRecord>> Handlers = new Dictionary<RecordType, Action<DataBagRecord>>();

        [Inject]
        public IInjectionBinder Binder { private get; set; }

        /// <summary>
        /// Runs after injection, so Binder is set by then; the lambdas built here only call it
        /// later, when a record is handled.
        /// </summary>
        [PostConstruct]
        public void MapProcessors()
        {
            Map<StartGameRecordProcessor>(RecordType.StartGame);
            Map<CreateLaneRecordProcessor>(RecordType.CreateLane);
            Map<DrawCardRecordProcessor>(RecordType.DrawCard);
            Map<DrawSuperpowerRecordProcessor>(RecordType.DrawSuperpower);
            Map<TurnStartRecordProcessor>(RecordType.TurnStart);
            Map<GainSunRecordProcessor>(RecordType.GainSun);
            Map<SunBrainRecordProcessor>(RecordType.SunBrain);
            Map<PhaseStartRecordProcessor>(RecordType.PhaseStart);
            Map<PlayCardRecordProcessor>(RecordType.PlayCard);
            Map<PlayOneTimeEffectRecordProcessor>(RecordType.PlayOneTimeEffect);
            Map<PlayEnvironmentRecordProcessor>(RecordType.PlayEnvironment);
            Map<PlayerPhaseEndRecordProcessor>(RecordType.PlayerPhaseEnd);
            Map<CombatPhaseStartRecordProcessor>(RecordType.CombatPhaseStart);
            Map<LaneCombatStartRecordProcessor>(RecordType.LaneCombatStart);
            Map<LaneCombatEndRecordProcessor>(RecordType.LaneCombatEnd);
            Map<DamageRecordProcessor>(RecordType.Damage);
            Map<HealRecordProcessor>(RecordType.Heal);
            Map<BuffRecordProcessor>(RecordType.Buff);
            Map<DiscardFromPlayRecordProcessor>(RecordType.DiscardFromPlay);
            Map<CardMoveRecordProcessor>(RecordType.CardMove);
            Map<ReturnToHandFromPlayRecordProcessor>(RecordType.ReturnToHandFromPlay);
            Map<CardResetRecordProcessor>(RecordType.CardReset);
            Map<RevealRecordProcessor>(RecordType.Reveal);
            Map<ModifySunCostRecordProcessor>(RecordType.ModifySunCost);
            Map<MinHealthBlockRecordProcessor>(RecordType.MinHealthBlock);
            Map<TriggeredAbilityStartRecordProcessor>(RecordType.TriggeredAbilityStart);
            Map<RedirectAbilityStartRecordProcessor>(RecordType.RedirectAbilityStart);
            Map<AbilityGrantedRecordProcessor>(RecordType.AbilityGranted);
            Map<AbilityRemovedRecordProcessor>(RecordType.AbilityRemoved);
            Map<MulliganCardRecordProcessor>(RecordType.MulliganCard);
            Map<EndMulliganRecordProcessor>(RecordType.EndMulligan);
            Map<MulliganTimerStartRecordProcessor>(RecordType.MulliganTimerStart);
            Map<MainPhaseTurnTimerStartRecordProcessor>(RecordType.MainPhaseTurnTimerStart);
            Map<InterruptTimerStartRecordProcessor>(RecordType.InterruptTimerStart);
            Map<TurnTimerEndRecordProcessor>(RecordType.TurnTimerEnd);
            Map<SuperBlockPhaseStartRecordProcessor>(RecordType.SuperBlockPhaseStart);
            Map<RevealPhaseEndRecordProcessor>(RecordType.RevealPhaseEnd);
            Map<PlaySuperblockRecordProcessor>(RecordType.PlaySuperblock);
            Map<KeepSuperblockRecordProcessor>(RecordType.KeepSuperblock);
            Map<ChargeBlockMeterRecordProcessor>(RecordType.ChargeBlockMeter);
            Map<ConcedeRecordProcessor>(RecordType.Concede);
            Map<GameOverRecordProcessor>(RecordType.GAME_OVER);
            // Block and Unslowed processors take their own record subclasses, so the record is
            // cast here instead of going through Map. A record of these types that is not a
            // BlockRecord or UnslowRecord throws InvalidCastException when executed.
            Handlers[RecordType.Block] = record => Binder.GetInstance<BlockRecordProcessor>().ProcessRecord((BlockRecord)record);
            Handlers[RecordType.Unslowed] = record => Binder.GetInstance<UnslowedRecordProcessor>().ProcessRecord((UnslowRecord)record);
        }

        public IExecutable CreateExecutable(Record record)
        {
            // Anything that is not a DataBagRecord gets a null record and a null handler, so its
            // executable does nothing.
            var dataBagRecord = record as DataBagRecord;
            Action<DataBagRecord> handler = null;
            if (dataBagRecord != null)
            {
                // For a type with no entry, TryGetValue sets handler to null, so an unmapped
                // record type runs nothing.
                Handlers.TryGetValue(dataBagRecord.RecordType, out handler);
            }
            return new RecordExecutable(dataBagRecord, handler);
        }

        /// <summary>
        /// T must be an AnimatedRecordProcessor, whose ProcessRecord takes the DataBagRecord as it
        /// is.
        /// </summary>
        private void Map<T>(RecordType type) where T : AnimatedRecordProcessor
        {
            // The processor is requested from the injector each time a record runs, not once at
            // mapping time.
            Handlers[type] = record => Binder.GetInstance<T>().ProcessRecord(record);
        }
    }
}
