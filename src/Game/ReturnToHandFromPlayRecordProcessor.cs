/*
 * Replays a card returning to hand with one queued change. If the view exists, it is taken off the
 * lanes, its frame is reset and switched to hand display, and it is added to the player's hand.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card goes back from its lane to its player's hand.
    /// </summary>
    public class ReturnToHandFromPlayRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int cardId = record.GetEntityId(RecordKey.TargetID);
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                // If no view exists for the id when the change runs, nothing is moved.
                if (card == null)
                {
                    return;
                }
                BoardViews.GameView.RemoveCardFromLanes(card);
                if (card.GetFrame() != null)
                {
                    card.GetFrame().ResetState();
                    card.GetFrame().ShowInHand();
                }
                GetHand(playerId).AddCard(card);
            });
        }
    }
}
