using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A drawn card joins its player's hand: face up in the local hand, as a card back in the
    /// opponent's.
    /// </summary>
    public class DrawCardRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueCreateCardInHand(record);
        }
    }
}
