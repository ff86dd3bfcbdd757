using JetBrains.Annotations;
using UnityEngine;

/// <summary>
/// Handles automatic looping of animations. Put this script on a GameObject with an Animator, then configure it to accept events from your animation. You'll want one RepeatStart event and one RepeatEnd event.
/// </summary>
public class AnimationRepeater : MonoBehaviour
{
    [SerializeField]
    [UsedImplicitly]
    private string LoopParam = "LoopCount"; // The integer parameter in your Animator that controls how many loops are performed. Default is LoopCount.

	private Animator TargetAnimator;
	private float? RepeatStartNormTime;
    private int LoopParamId;

	// Call this at the beginning of the animation loop. This occurs after 0 loops, but before any looping!
	public void RepeatStart()
	{
		// This function either starts the repeat-loop, or it is found to be a looping animator and needs nothing done.
		AnimatorStateInfo animState = TargetAnimator.IsInTransition(0) ? TargetAnimator.GetNextAnimatorStateInfo(0) : TargetAnimator.GetCurrentAnimatorStateInfo(0);

		// Don't set the repeat-marker if it already exists, for nested loops.
		if(RepeatStartNormTime != null)
			return;

		// In a transition, the target state's time is used because that is the state that will
		// loop.
		RepeatStartNormTime = animState.normalizedTime;
	}

	// Call this when it's time to repeat the animation (continue looping). We assume the animation has already completed 1 loop. If you end up in an infinite loop, call RepeatEnd for each starting RepeatStart that never re-started.
	public void RepeatEnd()
	{
		// Check to make sure everything is setup correctly.
		if(RepeatStartNormTime == null)
			return;

		// Check the integer param.
		int loopCount = TargetAnimator.GetInteger(LoopParamId);
		// A count of zero or less ends looping: the marker is cleared so the next RepeatStart records a
		// new start point.
		if(loopCount <= 0)
		{
			RepeatStartNormTime = null;
			return;
		}

		// Play the animation.
		AnimatorStateInfo curState = TargetAnimator.GetCurrentAnimatorStateInfo(0); // In theory, the animation is in its ending state.
		// Jumps back to the recorded point in the current state. With LoopCount 2 this repeats at
		// counts 2 and 1 and stops at 0, which is two extra passes.
		TargetAnimator.Play(curState.shortNameHash, 0, (float)RepeatStartNormTime);

		// Other setup.
		TargetAnimator.SetInteger(LoopParamId, loopCount-1);
	}

	/// <summary>
	/// The parameter hash is computed once here, so changing LoopParam after Start has no effect.
	/// </summary>
	void Start()
	{
		TargetAnimator = GetComponent<Animator>();
        LoopParamId = Animator.StringToHash(LoopParam);
	}
}
