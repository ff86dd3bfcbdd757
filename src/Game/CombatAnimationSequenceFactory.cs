/*
 * Adds the animations of a block to an animation group. AddFirstAttackSequence adds the causer's
 * attack, which the causer's avatar builds through its own attack animation factory.
 * AddOtherAttackSequences adds the target avatar's damaged trigger. Each method adds nothing when
 * its card has no view or no avatar, so the group can end up with one animation or none.
 */
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds the steps of a block: the attacker's strike first, then the blocker taking it.
    /// </summary>
    public class CombatAnimationSequenceFactory
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { private get; set; }

        public void AddFirstAttackSequence(BlockRecord record, EffectAnimationGroup sequence)
        {
            // CauserID names the attacker; a face-down view has no avatar and adds no animation.
            CardView attacker = ViewMapper.GetViewObject<CardView>(record.GetEntityId(RecordKey.CauserID));
            if (attacker != null && attacker.GetAvatar() != null)
            {
                sequence.AddAnimation(attacker.GetAvatar().GetAttackAnimationFactory().CreateAttackAnimation(AnimationFactory, attacker.GetAvatar()));
            }
        }

        public void AddOtherAttackSequences(BlockRecord record, EffectAnimationGroup sequence)
        {
            // TargetID names the blocker.
            CardView blocker = ViewMapper.GetViewObject<CardView>(record.GetEntityId(RecordKey.TargetID));
            if (blocker != null && blocker.GetAvatar() != null)
            {
                // The blocker only plays its damaged trigger; no damage amount reaches this
                // animation.
                var block = AnimationFactory.CreateEffectAnimation<AvatarTriggerAnimation>();
                block.Avatar = blocker.GetAvatar();
                block.Trigger = AnimatorParameters.DamagedTrigger;
                sequence.AddAnimation(block);
            }
        }
    }
}
