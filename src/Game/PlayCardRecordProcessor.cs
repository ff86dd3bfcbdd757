/*
 * Replays a card play. For the opponent, queued changes first remove and destroy the hidden view
 * in the hand, then create a face-up view of the same card. For every player, an animation then
 * moves the card from hand to lane and sets the remaining sun, followed by a short delay.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A played card leaves the hand for its lane and the player's sun goes down. The opponent's
    /// card back is turned into the card.
    /// </summary>
    public class PlayCardRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            int cardId = record.GetEntityId(RecordKey.PlayedCardId);
            int laneIndex = record.GetInt(RecordKey.LaneIndex);
            int sunLeft = record.GetInt(RecordKey.Amount);
            // Worked out now and handed to the animation, which passes it to the lane when placing
            // the card.
            bool isPlant = IsPlantCard(cardId);
            if (!GameModel.IsLocalPlayer(playerId))
            {
                QueueChange(() =>
                {
                    // The hidden card is found under the played card's id, so it is removed before
                    // a face-up view is created under that same id.
                    CardView back = BoardViews.GetCardView(cardId);
                    if (back != null)
                    {
                        GetHand(playerId).RemoveCard(back);
                        Destroyer.Destroy(back.GetGameObject());
                    }
                });
                QueueCreateCardView(record, RecordKey.PlayedCardId, CardViewConfigurations.FaceUp(), null);
            }
            var play = AnimationFactory.CreateEffectAnimation<PlayCardToLaneAnimation>();
            play.CardEntityId = cardId;
            play.LaneIndex = laneIndex;
            play.IsPlant = isPlant;
            // The hand view is resolved now; the animation removes the card from it when it
            // starts.
            play.Hand = GetHand(playerId);
            play.PlayerEntityId = playerId;
            play.SunLeft = sunLeft;
            AnimationQueue.AddAnimation(play);
            QueueDelay(RecordDelayProcessor.SHORT_DELAY);
        }
    }
}
