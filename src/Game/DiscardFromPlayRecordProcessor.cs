/*
 * Takes a destroyed card off the board. In one queued change, the avatar and frame each play their
 * death if present, the card leaves its lanes and its view is destroyed. A short delay follows.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A destroyed card dies on the board and is taken off it.
    /// </summary>
    public class DiscardFromPlayRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int cardId = record.GetEntityId(RecordKey.TargetID);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                if (card == null)
                {
                    return;
                }
                // Die runs before the view is destroyed, so it starts while the objects still
                // exist.
                if (card.GetAvatar() != null)
                {
                    card.GetAvatar().Die();
                }
                if (card.GetFrame() != null)
                {
                    card.GetFrame().Die();
                }
                // The card leaves its lanes before its view is destroyed.
                BoardViews.GameView.RemoveCardFromLanes(card);
                DestroyCardView(cardId, card);
            });
            // The delay is queued after the change, so the next record waits a short moment.
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
