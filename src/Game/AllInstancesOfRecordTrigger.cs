using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires on every record of the configured type.
    /// </summary>
    public class AllInstancesOfRecordTrigger : ConfigurableGameEventTrigger
    {
        public override bool ShouldTrigger(DataBagRecord record)
        {
            return IsInterestedInThis(record.RecordType);
        }
    }
}
