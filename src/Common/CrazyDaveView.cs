/*
 * Unity view for Crazy Dave that turns Animator state exits and raw input into signals, and turns
 * show, message and hide requests into Animator triggers. In Awake, an input start dispatches
 * InputReceivedSignal. Leaving the enter state raises IntroCompleteSignal, and leaving the exit
 * state raises OutroCompleteSignal. The RequireComponent attributes ensure that all three
 * components fetched in Awake exist. The mediator reads WaitForCutoutClicked to decide whether a
 * hide request may go through.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using BravoNor.Application;

namespace BravoNor.Common
{
    [RequireComponent(typeof(InputNotifier))]
    [RequireComponent(typeof(Animator))]
    [RequireComponent(typeof(StateMachineBehaviourListener))]
	public class CrazyDaveView: View
    {
        public const string         PREFAB_PATH = "Prefabs/FTUE/CrazyDave";

        public TextMeshProUGUI      SpeechBubbleText;

        public bool                 WaitForCutoutClicked;

        public Signal               IntroCompleteSignal  = new Signal();
		public Signal               OutroCompleteSignal  = new Signal();
        public Signal               InputReceivedSignal  = new Signal();

        /// <summary>
        /// These trigger names must match the parameters in the Animator controller.
        /// </summary>
        private static readonly AnimationParameter ShowSpeechBubbleTrigger = "ShowSpeechBubbleTrigger";
        private static readonly AnimationParameter HideScrimTrigger = "HideScrimTrigger";

        private Animator            Animator;

        private StateMachineBehaviourListener AnimatorListener;

        private InputNotifier       InputNotifier;

        protected override void Awake()
        {
            base.Awake();

            InputNotifier = GetComponent<InputNotifier>();
            InputNotifier.AddInputStartHandler(InputReceivedSignal.Dispatch);

            Animator = GetComponent<Animator>();

            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            AnimatorListener.RegisterExitAction(AnimatorStates.EnterState.Id, HandleIntroComplete);
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOuttroComplete);
        }

        private void HandleOuttroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            OutroCompleteSignal.Dispatch();
        }

        private void HandleIntroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            IntroCompleteSignal.Dispatch();
        }

        public void ShowMessage(string text)
        {
            // The text is set before the trigger fires, so the bubble animation shows the new
            // message.
            SpeechBubbleText.text = text;
            Animator.SetTrigger(ShowSpeechBubbleTrigger.Id);
        }

        public void Show()
        {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide()
        {
            Animator.SetTrigger(AnimatorParameters.ExitTrigger.Id);
            // Hiding also sets HideScrimTrigger, so the scrim is dismissed together with the exit
            // animation.
            Animator.SetTrigger(HideScrimTrigger.Id);
        }
    }
}
