/*
 * Keeps the Animator's speed equal to its speed at Awake multiplied by every named modifier. Each
 * SetModifier call adds or replaces one modifier and recomputes the speed at once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Common
{
    [RequireComponent(typeof(Animator))]
    public class AnimatorSpeedController : MonoBehaviour
    {
        private float BaseSpeedValue;

        readonly Dictionary<string, float> SpeedModifiers = new Dictionary<string, float>();

        // Private
        private Animator Animator;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            BaseSpeedValue = Animator.speed;
        }

        /// <summary>
        /// Setting a key again replaces its old factor rather than compounding it. Example: with
        /// base 1 and modifiers 0.5 and 2, the speed is 1. Awake must have run first, since this
        /// uses the cached Animator.
        /// </summary>
        public void SetModifier(string key, float speed)
        {
            SpeedModifiers[key] = speed;
            UpdateAnimatorSpeed();
        }

        private void UpdateAnimatorSpeed()
        {
            Animator.speed = CalculateSpeed();
        }

        private float CalculateSpeed()
        {
            var speed = BaseSpeedValue;
            foreach (var modifier in SpeedModifiers.Values)
            {
                speed *= modifier;
            }
            return speed;
        }
    }
}
