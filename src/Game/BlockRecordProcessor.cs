/*
 * Turns a block record into one animation group that holds the first attack sequence followed by
 * the others. The whole group is queued as a single unit.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class BlockRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory EffectAnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public CombatAnimationSequenceFactory CombatAnimationFactory { private get; set; }

        public virtual void ProcessRecord(BlockRecord record)
        {
            var sequence = EffectAnimationFactory.CreateEffectAnimation<EffectAnimationGroup>();

            CombatAnimationFactory.AddFirstAttackSequence(record, sequence);
            CombatAnimationFactory.AddOtherAttackSequences(record, sequence);

            AnimationQueue.AddAnimation(sequence);
        }
    }
}
