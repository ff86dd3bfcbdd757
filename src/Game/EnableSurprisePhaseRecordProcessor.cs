/*
 * Dispatches EnableSurprisePhaseSignal each time its trigger accepts a record; the trigger also
 * answers which record types this processor is offered. The factory must set Trigger before either
 * method runs, or both throw.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class EnableSurprisePhaseRecordProcessor : DataBagRecordProcessor
    {
        public EnableSurprisePhaseConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public EnableSurprisePhaseSignal EnableSurprisePhaseSignal { private get; set; }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                EnableSurprisePhaseSignal.Dispatch();
            }
        }
    }
}
