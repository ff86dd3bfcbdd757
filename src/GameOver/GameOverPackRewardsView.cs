/*
 * Plays an animated pack rewards panel. The enter trigger fires on Start, a continue tap is
 * forwarded as a signal, PlayOuttro fires the exit trigger, and reaching the animator's exit state
 * dispatches CompleteSignal.
 */
using BravoNor.Common;
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class GameOverPackRewardsView : View
    {
        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;

        public readonly Signal ContinueTappedSignal = new Signal();
        public readonly Signal CompleteSignal = new Signal();

        /// <summary>
        /// The Animator and the listener come from the same GameObject; the exit-state action
        /// registered here is what later raises CompleteSignal.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Animator = GetComponent<Animator>();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            AnimatorListener.RegisterExitAction(global::AnimatorStates.ExitState.Id, HandleOutroComplete);
        }

        protected override void Start()
        {
            base.Start();
            Animator.SetTrigger(global::AnimatorParameters.EnterTrigger.Id);
        }

        public void HandleContinueTapped()
        {
            ContinueTappedSignal.Dispatch();
        }

        /// <summary>
        /// Called by the mediator after a continue tap.
        /// </summary>
        public void PlayOuttro()
        {
            Animator.SetTrigger(global::AnimatorParameters.ExitTrigger.Id);
        }

        private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            CompleteSignal.Dispatch();
        }
    }
}
