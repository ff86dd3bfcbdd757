/*
 * Queues a StartSubTurnStateAnimation with its new state set to SubTurn.Superblock for each record
 * processed; the record's data is not read.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class SuperBlockPhaseStartRecordProcessor : AnimatedRecordProcessor
    {
        public override void ProcessRecord(DataBagRecord record)
        {
            var subTurn = AnimationFactory.CreateEffectAnimation<StartSubTurnStateAnimation>();
            subTurn.NewTurnState = SubTurn.Superblock;
            AnimationQueue.AddAnimation(subTurn);
        }
    }
}
