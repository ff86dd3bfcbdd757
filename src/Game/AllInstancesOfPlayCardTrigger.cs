using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires on every card played (of the configured card, when one is set).
    /// </summary>
    public class AllInstancesOfPlayCardTrigger : ConfigurableGameEventTrigger
    {
        protected override RecordType GetRecordType()
        {
            return RecordType.PlayCard;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            return IsInterestedInThis(record.RecordType) && IsConfiguredCard(record);
        }
    }
}
