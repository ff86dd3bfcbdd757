using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The superpower drawn on a block is kept in the hand.
    /// </summary>
    public class KeepSuperblockRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            QueueCreateCardInHand(record);
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
