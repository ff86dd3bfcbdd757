/*
 * One instance fires at most once: on the first block record it is asked about, after which it
 * answers false.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Fires on the first block of the match.
    /// </summary>
    public class FirstBlockTrigger : ConfigurableGameEventTrigger
    {
        private bool HasFired;

        protected override RecordType GetRecordType()
        {
            return RecordType.Block;
        }

        public override bool ShouldTrigger(DataBagRecord record)
        {
            if (HasFired || !IsInterestedInThis(record.RecordType))
            {
                return false;
            }
            // Set only after the type check passes, so records of other types do not use up the
            // single firing.
            HasFired = true;
            return true;
        }
    }
}
