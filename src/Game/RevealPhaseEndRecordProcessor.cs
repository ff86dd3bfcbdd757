/*
 * Queues an EndSubTurnStateAnimation for each record it processes and reads nothing from the
 * record.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class RevealPhaseEndRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            AnimationQueue.AddAnimation(AnimationFactory.CreateEffectAnimation<EndSubTurnStateAnimation>());
        }
    }
}
