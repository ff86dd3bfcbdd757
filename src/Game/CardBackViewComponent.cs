/*
 * Card back view that caches its Animator on Awake, passes it to the state machine listener, and
 * maps board, hand and flip actions to Animator triggers.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Game
{
	[RequireComponent(typeof(StateMachineBehaviourListener), typeof(Animator))]
	public class CardBackViewComponent : strange.extensions.mediation.impl.View, CardBackView
	{
		Animator Animator;
		StateMachineBehaviourListener StateChangeListener;

		protected override void Awake()
		{
			base.Awake();
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			StateChangeListener.SetAnimator(Animator);
		}

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public bool Overlaps(UnityEngine.Vector2 point)
		{
			// Always false: the card back takes no part in point hit-testing.
			return false;
		}

		public void HandlePlayedToBoard()
		{
			Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
		}

		public void ShowInHand()
		{
			// Showing the card in hand fires the Hidden trigger.
			Animator.SetTrigger(AnimatorParameters.HiddenTrigger.Id);
		}

		public void FlipOver()
		{
			// Flipping over fires the Reveal trigger.
			Animator.SetTrigger(AnimatorParameters.RevealTrigger.Id);
		}

		public Animator GetAnimator()
		{
			return Animator;
		}

		public void SetTrigger(AnimationParameter trigger)
		{
			Animator.SetTrigger(trigger.Id);
		}

		public StateMachineBehaviourListener GetStateChangeListener()
		{
			return StateChangeListener;
		}
	}
}
