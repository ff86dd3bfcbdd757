using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A superpower drawn goes to the hand like a drawn card.
    /// </summary>
    public class DrawSuperpowerRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueCreateCardInHand(record);
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
