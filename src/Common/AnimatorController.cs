/*
 * Wraps an Animator and sets each given parameter as a trigger, looked up by its name.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class AnimatorController
	{
		private readonly Animator Animator;

		public AnimatorController(Animator animator)
		{
			Animator = animator;
		}

		public virtual void SetParameter(AnimationParameter parameter)
		{
			Animator.SetTrigger(parameter.Name);
		}
	}
}
