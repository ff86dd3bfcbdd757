using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires the first time the configured card (any card when none is set) is played.
    /// </summary>
    public class CardPlayedTrigger : ConfigurableGameEventTrigger
    {
        private bool HasFired;

        protected override RecordType GetRecordType()
        {
            return RecordType.PlayCard;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            if (HasFired || !IsInterestedInThis(record.RecordType) || !IsConfiguredCard(record))
            {
                return false;
            }
            HasFired = true;
            return true;
        }
    }
}
