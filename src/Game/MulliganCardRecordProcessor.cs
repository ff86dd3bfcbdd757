/*
 * Replays a mulligan record as one queued board change: the returned card's view is taken out of
 * its owner's hand and then destroyed.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card sent back in the mulligan leaves the hand.
    /// </summary>
    public class MulliganCardRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            int cardId = record.GetEntityId(RecordKey.TargetID);
            // The ids are read now, but the view is looked up inside the queued change, and a card
            // with no view is skipped.
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                if (card != null)
                {
                    GetHand(playerId).RemoveCard(card);
                    DestroyCardView(cardId, card);
                }
            });
        }
    }
}
