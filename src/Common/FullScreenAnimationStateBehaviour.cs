/*
 * Animator state behaviour that plays a full-screen animation on the card that owns the animator.
 * On entering the state it finds a CardViewComponent among the parents, resets its scale to one,
 * moves it to the world position ScreenPosition and starts the animation; on exit it stops it.
 * Animators without such a parent are ignored.
 */
using UnityEngine;
using BravoNor.Game;
using BravoNor.Game.GameGui;

namespace BravoNor.Common
{
    public class FullScreenAnimationStateBehaviour : StateMachineBehaviour
    {
        public Vector3 ScreenPosition;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            CardViewComponent cvComponent = animator.GetComponentInParent<CardViewComponent>();
            if (cvComponent == null)
            {
                return;
            }

            cvComponent.transform.localScale = Vector3.one;
            cvComponent.transform.position = ScreenPosition;
            cvComponent.StartFullscreenAnimation ();
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            CardViewComponent cvComponent = animator.GetComponentInParent<CardViewComponent>();
            if (cvComponent != null) {
                cvComponent.StopFullscreenAnimation ();
            }
        }
    }
}
