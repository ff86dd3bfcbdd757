/*
 * Adds a lane view at the record's index and maps the lane entity to it.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class CreateLaneRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int laneId = record.GetEntityId(RecordKey.ENTITY_ID);
            int index = record.GetInt(RecordKey.LaneIndex);
            // The mapping lets later lookups by the lane's entity id find this view.
            QueueChange(() => ViewMapper.MapView(laneId, BoardViews.GameView.AddLane(index)));
        }
    }
}
