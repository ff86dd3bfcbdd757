using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A game event's processor: acts on its Config when its Trigger fires on a record.
    /// </summary>
    public abstract class TriggeredRecordProcessor<TConfig> : DataBagRecordProcessor
    {
        public TConfig Config;
        public GameEventTrigger Trigger;

        public bool ProcessesType(RecordType type)
        {
            return Trigger.IsInterestedInThis(type);
        }

        public void ProcessRecord(DataBagRecord record)
        {
            if (Trigger.ShouldTrigger(record))
            {
                OnTriggered();
            }
        }

        protected abstract void OnTriggered();
    }
}
