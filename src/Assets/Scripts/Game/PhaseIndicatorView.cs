using BravoNor.Game;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Game
{
    /// <summary>
    /// The banner naming the turn's phase; each phase plays the animator trigger of its name.
    /// </summary>
    public class PhaseIndicatorView : View
    {
        public Animator Animator;

        public void SetPhase(Turn phase)
        {
            Animator.SetTrigger(phase.ToString());
        }
    }
}
