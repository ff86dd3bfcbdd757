using UnityEngine;

namespace BravoNor.Common
{
    public class AnimatorSyncer
    {
        /// <summary>
        /// Advances the animator one second so the current state takes effect immediately.
        /// </summary>
        public static void SyncAnimator(Animator animator)
        {
            animator.Update(1.0f);
        }
    }
}
