/*
 * View that exposes the reward card id, scene references and two signals; its public handlers only
 * dispatch those signals, leaving all behavior to the mediator that subscribes to them.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using TMPro;

namespace BravoNor.GameOver
{
    public class SingleRewardGameOverView : View
    {
        /// <summary>
        /// Stays 1 until SingleCardRewardLoadableScreen overwrites it with the rewarded card's id.
        /// </summary>
        public int RewardCardId = 1;

        /// <summary>
        /// Created inline so both signals exist before a mediator subscribes in OnRegister.
        /// </summary>
        public Signal ContinueButtonTappedSignal = new Signal();
        public Signal ContinueAnimationDidFinishSignal = new Signal();

        public Canvas MainCanvas;
        public GameObject RewardAttachPoint;
        public TextMeshProUGUI Title;
        public Animator Animator;

        /// <summary>
        /// The trigger name must match an Animator parameter; the mediator uses "Continue" and
        /// "ReadyToStart".
        /// </summary>
        public void PlayAnimation(string animationTriggerName)
        {
            Animator.SetTrigger(animationTriggerName);
        }

        public void HandleContinueButtonTapped()
        {
            ContinueButtonTappedSignal.Dispatch();
        }

        public void HandleAnimationFinished()
        {
            ContinueAnimationDidFinishSignal.Dispatch();
        }
    }
}
