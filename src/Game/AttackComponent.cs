using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The attack every card avatar has unless it brings its own: the avatar plays its attack
    /// trigger.
    /// </summary>
    public class AttackComponent : MonoBehaviour, AttackAnimationFactory
    {
        private static readonly AnimationParameter AttackTrigger = "AttackTrigger";

        public EffectAnimation CreateAttackAnimation(EffectAnimationFactory factory, CardAvatarView attacker)
        {
            var animation = factory.CreateEffectAnimation<AvatarTriggerAnimation>();
            animation.Avatar = attacker;
            animation.Trigger = AttackTrigger;
            return animation;
        }
    }
}
