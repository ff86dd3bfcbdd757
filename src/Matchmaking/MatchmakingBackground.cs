/*
 * Plays the matchmaking backdrop's enter and exit animations by firing animator triggers; Awake
 * must run before Show or Hide because it fetches the Animator they use.
 */
using BravoNor.Common;
using UnityEngine;

namespace BravoNor.Matchmaking
{
    public class MatchmakingBackground : MonoBehaviour
    {
        private Animator Animator;

        public void Awake()
        {
            Animator = GetComponent<Animator>();
            Animator.SyncAnimator();
        }

        public void Show()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide()
        {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
        }
    }
}
