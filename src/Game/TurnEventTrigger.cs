using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires when the configured turn starts (every turn when none is set).
    /// </summary>
    public class TurnEventTrigger : ConfigurableGameEventTrigger
    {
        protected override RecordType GetRecordType()
        {
            return RecordType.TurnStart;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            return IsInterestedInThis(record.RecordType)
                && (Config.TurnNumber == 0 || record.GetInt(RecordKey.TurnNumber) == Config.TurnNumber);
        }
    }
}
