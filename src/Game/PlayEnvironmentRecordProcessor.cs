/*
 * Replays an environment card. For the opponent, a face-up view is created first. A queued change
 * then moves the view from the player's hand into the lane as its environment.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// An environment card is laid over a lane.
    /// </summary>
    public class PlayEnvironmentRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            int cardId = record.GetEntityId(RecordKey.PlayedCardId);
            int laneIndex = record.GetInt(RecordKey.LaneIndex);
            if (!GameModel.IsLocalPlayer(playerId))
            {
                QueueCreateCardView(record, RecordKey.PlayedCardId, CardViewConfigurations.FaceUp(), null);
            }
            // This change is queued after the view creation, so the lookup finds the opponent's
            // new view; if there is no view at all, nothing happens.
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                if (card != null)
                {
                    GetHand(playerId).RemoveCard(card);
                    BoardViews.GetLaneView(laneIndex).SetEnvironment(card);
                }
            });
        }
    }
}
