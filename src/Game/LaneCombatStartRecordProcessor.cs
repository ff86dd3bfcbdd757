/*
 * Queues setting the suggested flag on the lane whose index the record carries.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Marks the lane that fights now.
    /// </summary>
    public class LaneCombatStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int laneIndex = record.GetInt(RecordKey.LaneIndex);
            // The index is read now, but the lane view is looked up only when the queued change
            // runs.
            QueueChange(() => BoardViews.GetLaneView(laneIndex).SetSuggested(true));
        }
    }
}
