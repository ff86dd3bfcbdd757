/*
 * Puts a card's view back to its printed values by resetting its frame and avatar inside a queued
 * change.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card goes back to its printed values.
    /// </summary>
    public class CardResetRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(() =>
            {
                // If the target card has no view, nothing is reset.
                CardView card = GetCardView(record, RecordKey.TargetID);
                if (card == null)
                {
                    return;
                }
                // Frame and avatar are each checked for null because a face-down view is built
                // with only a card back and has neither.
                if (card.GetFrame() != null)
                {
                    card.GetFrame().ResetState();
                }
                if (card.GetAvatar() != null)
                {
                    card.GetAvatar().ResetState();
                }
            });
        }
    }
}
