using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A view driven by its Animator through triggers, with a listener for its state changes.
    /// </summary>
    public interface MecanimControlledView
    {
        Animator GetAnimator();

        void SetTrigger(AnimationParameter trigger);

        StateMachineBehaviourListener GetStateChangeListener();
    }
}
