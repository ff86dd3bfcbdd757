/*
 * Each end-of-mulligan record queues an EndSubTurnStateAnimation, which plays after the animations
 * already queued.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class EndMulliganRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
