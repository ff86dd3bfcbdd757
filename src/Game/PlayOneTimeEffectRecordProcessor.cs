/*
 * Replays a trick in two queued changes separated by a long delay. The first takes the card out of
 * the hand and, if it has an avatar, positions it as a one-time effect and starts its ability
 * animation. The second destroys the view.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// A trick is shown being played, then leaves the board.
    /// </summary>
    public class PlayOneTimeEffectRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            int cardId = record.GetEntityId(RecordKey.PlayedCardId);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                if (card == null)
                {
                    return;
                }
                GetHand(playerId).RemoveCard(card);
                if (card.GetAvatar() != null)
                {
                    // How the effect is positioned depends on whether the local player is plants.
                    card.GetAvatar().PositionAsOneTimeEffect(GameModel.IsLocalPlayerPlants());
                    card.GetAvatar().TriggerAnimation(AnimationEventType.Ability);
                }
            });
            QueueDelay(RecordDelayProcessor.LONG_DELAY);
            QueueChange(() =>
            {
                // Looked up again rather than reused, and skipped if no view exists at that point.
                CardView card = BoardViews.GetCardView(cardId);
                if (card != null)
                {
                    DestroyCardView(cardId, card);
                }
            });
        }
    }
}
