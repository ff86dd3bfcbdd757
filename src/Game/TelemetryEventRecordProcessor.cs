/*
 * Config and Trigger are assigned by TelemetryEventRecordProcessorFactory after injection.
 * ProcessesType and ProcessRecord both read Trigger, so it must be set before either is called.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;
using BravoNor.Progression;

namespace BravoNor.Game
{
    /// <summary>
    /// Marks a funnel step done when its trigger fires.
    /// </summary>
    public class TelemetryEventRecordProcessor : DataBagRecordProcessor
    {
        public TelemetryEventConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                // This runs on every record the trigger accepts; this class does not guard against
                // repeats.
                FunnelProgressTracker.CompleteEvent(Config.FunnelEvent);
            }
        }
    }
}
