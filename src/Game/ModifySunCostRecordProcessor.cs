/*
 * Queues passing the record's Amount to the ModifySunCost of the target card's frame; targets
 * without a card view or frame are skipped.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class ModifySunCostRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            // Read now, while the card view is looked up only when the queued change runs.
            int delta = record.GetInt(RecordKey.Amount);
            QueueChange(() =>
            {
                CardView card = GetCardView(record, RecordKey.TargetID);
                if (card != null && card.GetFrame() != null)
                {
                    card.GetFrame().ModifySunCost(delta);
                }
            });
        }
    }
}
