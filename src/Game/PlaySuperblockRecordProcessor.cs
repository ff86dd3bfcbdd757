using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The superpower drawn on a block is played at once: it is shown, then leaves.
    /// </summary>
    public class PlaySuperblockRecordProcessor : AnimatedRecordProcessor
    {
        [Inject]
        public ObjectLifecycleManager Destroyer { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            int cardId = record.GetEntityId(RecordKey.TargetID);
            QueueCreateCardView(record, RecordKey.TargetID, CardViewConfigurations.FaceUp(), null);
            QueueDelay(RecordDelayProcessor.LONG_DELAY);
            QueueChange(() =>
            {
                CardView card = BoardViews.GetCardView(cardId);
                ViewMapper.UnmapView(cardId);
                Destroyer.Destroy(card.GetGameObject());
            });
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
