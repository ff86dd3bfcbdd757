using System;
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// The buff every card avatar has unless it brings its own: the avatar plays its buffed
    /// trigger. It has nothing to precache.
    /// </summary>
    public class BuffComponent : MonoBehaviour, BuffAnimationFactory
    {
        private static readonly AnimationParameter BuffedTrigger = "BuffedTrigger";

        public EffectAnimation CreateBuffAnimation(EffectAnimationFactory factory, CardAvatarView target)
        {
            var animation = factory.CreateEffectAnimation<AvatarTriggerAnimation>();
            animation.Avatar = target;
            animation.Trigger = BuffedTrigger;
            return animation;
        }

        public void Precache(ResourceCache cacher, Action onCached)
        {
            onCached();
        }
    }
}
