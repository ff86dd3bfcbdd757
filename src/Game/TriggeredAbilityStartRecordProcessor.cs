/*
 * Queues a change that plays the Ability animation on the card found by the record's CauserID,
 * then queues a short delay after it.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The card whose ability triggers plays its ability animation.
    /// </summary>
    public class TriggeredAbilityStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueChange(() =>
            {
                CardView card = GetCardView(record, RecordKey.CauserID);
                // A missing card, or a card without an avatar, skips the animation, but the delay
                // is still queued.
                if (card != null && card.GetAvatar() != null)
                {
                    card.GetAvatar().TriggerAnimation(AnimationEventType.Ability);
                }
            });
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
