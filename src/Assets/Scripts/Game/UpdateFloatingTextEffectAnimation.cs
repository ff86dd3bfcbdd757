/*
 * Plays the enter animation on a floating text object and reports completion once a minimum delay
 * has passed and, when WaitForAnimation is set, the animator has also left its enter state.
 * OnStarted fires the trigger, hooks the exit callback and schedules the delay, and each callback
 * sets one flag. A missing text object, Animator or listener completes the effect at once.
 */
using BravoNor.Engine.Animations;
using UnityEngine;
using Assets.Scripts.Game;
using BravoNor.CopernicusEvents;
using BravoNor.Common;
using BravoNor.Utilities;
using BravoNor.Game;

namespace Assets.Scripts.Game
{
	public class UpdateFloatingTextEffectAnimation : EffectAnimation
	{
		public GameObject TextObject;
		public bool WaitForAnimation;
		public float MinimumTimeToWait;
		private StateMachineBehaviourListener StateMachineListener;
		private Animator Animator;
		[Inject] public TweenFactory TweenFactory { private get; set; }

		private bool IsComplete;
		private bool MinimumTimePassed;

		public override bool IsCompleted ()
		{
			return this.IsAnimationComplete();
		}

		public override bool CanYield ()
		{
			return this.IsAnimationComplete();
		}

		/// <summary>
		/// Both IsCompleted and CanYield use this test. Example: with WaitForAnimation false and
		/// MinimumTimeToWait 0.5, it turns true half a second after start, whatever the animator
		/// does. With WaitForAnimation true, it also needs the exit callback.
		/// </summary>
		private bool IsAnimationComplete() 
		{
			return (this.IsComplete || !this.WaitForAnimation) && this.MinimumTimePassed;
		}

		protected override void OnStarted ()
		{
			if (null == this.TextObject)
			{
				this.IsComplete = true;
				this.HandleMinimumAnimationTimePassed();
				return;
			}
			
			this.Animator = TextObject.GetComponent<Animator>();
			this.StateMachineListener = TextObject.GetComponent<StateMachineBehaviourListener>();
			
			if (null == this.Animator || null == this.StateMachineListener)
			{
				this.IsComplete = true;
				this.HandleMinimumAnimationTimePassed();
				return;
			}
			// The exit callback is registered before the trigger is set, so it is in place before
			// the animator can enter and leave the state.
			this.StateMachineListener.RegisterExitAction(AnimatorStates.EnterState.Id, this.OnAnimationComplete);
			
			this.Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);

			this.TweenFactory.DelayedCall(this.MinimumTimeToWait, this.HandleMinimumAnimationTimePassed);
		}

		private void OnAnimationComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e) 
		{
			// Unregistering here stops the handler from running again on a later exit of the same
			// state.
			this.StateMachineListener.UnRegisterExitAction(AnimatorStates.EnterState.Id, this.OnAnimationComplete);
			this.IsComplete = true;
		}

		

		private void HandleMinimumAnimationTimePassed() 
		{
			this.MinimumTimePassed = true;
		}

	}
}
