/*
 * Turns each UnslowRecord into an UnslowedEffectAnimation aimed at the record's TargetId and adds
 * it to the effect animation queue.
 */
using BravoNor.Engine.Records;
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class UnslowedRecordProcessor
    {
        [Inject] public EffectAnimationFactory EffectAnimationFactory { private get; set; }
        [Inject] public EffectAnimationQueue EffectAnimationQueue { private get; set; }

        public virtual void ProcessRecord(UnslowRecord record) 
        {
            UnslowedEffectAnimation animation = EffectAnimationFactory.CreateEffectAnimation<UnslowedEffectAnimation>();
            animation.CardId = record.TargetId;
            EffectAnimationQueue.AddAnimation(animation);
        }
    }
}
