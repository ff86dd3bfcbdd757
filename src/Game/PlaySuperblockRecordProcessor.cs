using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The superpower drawn on a block is played at once: it is shown, then leaves.
    /// </summary>
    public class PlaySuperblockRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            int cardId = record.GetEntityId(RecordKey.TargetID);
            QueueCreateCardView(record, RecordKey.TargetID, CardViewConfigurations.FaceUp(), null);
            QueueDelay(RecordDelayProcessor.LONG_DELAY);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                DestroyCardView(cardId, card);
            });
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
