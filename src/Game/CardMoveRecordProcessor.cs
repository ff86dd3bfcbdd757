/*
 * Moves a card's view into another lane. The card id, lane index and plant flag are read from the
 * record at once, and the view work goes to QueueChange as a closure that uses those captured
 * values.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A card moves to another lane.
    /// </summary>
    public class CardMoveRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int cardId = record.GetEntityId(RecordKey.TargetID);
            int laneIndex = record.GetInt(RecordKey.LaneIndex);
            bool isPlant = IsPlantCard(cardId);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                // A card with no view is skipped without error.
                if (card == null)
                {
                    return;
                }
                // The card is taken out of its lanes before it is placed, so it never sits in two
                // lanes.
                BoardViews.GameView.RemoveCardFromLanes(card);
                BoardViews.GetLaneView(laneIndex).PlaceCard(card, isPlant);
            });
        }
    }
}
