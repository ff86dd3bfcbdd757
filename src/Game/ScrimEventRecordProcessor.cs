/*
 * A game event processor that dispatches ShowScrimSignal when its trigger accepts a record. Config
 * and Trigger are assigned by ScrimEventRecordProcessorFactory and must be set before either
 * method is called.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ScrimEventRecordProcessor : DataBagRecordProcessor
    {
        public ScrimEventConfig Config;
        public GameEventTrigger Trigger;

        [Inject]
        public ShowScrimSignal ShowScrimSignal { private get; set; }

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                // The bool comes from the config, so the same processor type can either show or
                // hide the scrim.
                ShowScrimSignal.Dispatch(Config.ShowScrim);
            }
        }
    }
}
