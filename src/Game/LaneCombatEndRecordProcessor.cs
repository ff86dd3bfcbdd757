/*
 * When a lane's fight ends, queues clearing that lane's suggested flag, then a short delay before
 * the queue moves on.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class LaneCombatEndRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int laneIndex = record.GetInt(RecordKey.LaneIndex);
            QueueChange(() => BoardViews.GetLaneView(laneIndex).SetSuggested(false));
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
