using System.Collections;
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    /// <summary>
    /// Plays enter and exit animator states and signals completion when each state is exited.
    /// </summary>
    public class AnimatedScreenTransitionView : MonoBehaviour, ScreenTransitionView
    {
        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;
        public readonly Signal OnIntroCompleteSignal= new Signal();
        public readonly Signal OnOutroCompleteSignal= new Signal();

        public void Awake()
        {
            Animator = GetComponent<Animator>();

            // Animator needs 1 update before getting it's new state. We update here so that if a badly
            // formed animation starts the next frame it's going to switch to our loop animation. We don't
            // want it to pick that up as an Exit animation complete.
            Animator.Update(1);

            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            // Completion is taken from leaving the state, not from a trigger, so it waits for the
            // whole clip.
            AnimatorListener.RegisterExitAction(AnimatorStates.EnterState.Id, HandleIntroComplete);
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
        }

        private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            StartCoroutine(WaitAndDispatchSignal(OnOutroCompleteSignal));
        }

        private void HandleIntroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            StartCoroutine(WaitAndDispatchSignal(OnIntroCompleteSignal));
        }

        private IEnumerator WaitAndDispatchSignal(Signal signal)
        {
            // Waiting one frame keeps the dispatch out of the animator callback and lets the
            // animator finish that frame first.
            yield return null;
            signal.Dispatch();
        }

		public void PlayIntro()
		{
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		public void PlayOutro()
		{
			Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
		}

        public Signal GetIntroCompleteSignal()
        {
            return OnIntroCompleteSignal;
        }

        public Signal GetOutroCompleteSignal()
        {
            return OnOutroCompleteSignal;
        }

        public bool ShouldUnloadUnusedResources()
        {
            return true;
        }

        public void DestroyGameObject()
        {
            Destroy(gameObject);
        }
    }
}
