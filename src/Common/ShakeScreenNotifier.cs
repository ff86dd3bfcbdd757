using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Common
{
    /// <summary>
    /// Shakes its object through the animator trigger named after the shake's strength.
    /// </summary>
    public class ShakeScreenNotifier : View
    {
        public Animator Animator;

        public void Shake(ShakeScreenType type)
        {
            Animator.SetTrigger(type.ToString());
        }
    }
}
