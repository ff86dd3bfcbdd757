/*
 * Extension that steps an Animator once with a one-second delta time.
 */
using UnityEngine;

namespace BravoNor.Common
{
    public static class AnimatorSyncer
    {
        public static void SyncAnimator(this Animator animator)
        {
            animator.Update(1.0f);
        }
    }
}
