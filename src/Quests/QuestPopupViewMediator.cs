/*
 * Connects a quest popup's signals to its dismissal. When the animation reaches its wait-for-input
 * state, the presentation controller runs. When the controller finishes, a real-time timer starts,
 * and Update dismisses the popup once the timer passes the view's auto-dismiss time. Input can
 * dismiss it earlier if the popup type allows that.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class QuestPopupViewMediator : Mediator
    {
        [Inject]
        public QuestPopupView View { private get; set; }

        private bool StartedWaitToAutoDismiss;
        private float AutoDismissTimerStartTime;

        public override void OnRegister()
        {
            View.WaitForInputSignal.AddListener(OnWaitForInput);
            View.InputSignal.AddListener(OnInput);
        }

        public override void OnRemove()
        {
            View.WaitForInputSignal.RemoveListener(OnWaitForInput);
            View.InputSignal.RemoveListener(OnInput);
        }

        private void OnWaitForInput()
        {
            View.RunPresentationController(StartWaitThenAutoDismiss);
        }

        /// <summary>
        /// Input before the presentation finishes is ignored here, so the tap the factory uses to
        /// start reward collection does not dismiss the popup.
        /// </summary>
        private void OnInput()
        {
            if (View.AllowEarlyDismissal() && StartedWaitToAutoDismiss)
            {
                Dismiss();
            }
        }

        private void StartWaitThenAutoDismiss()
        {
            StartedWaitToAutoDismiss = true;
            AutoDismissTimerStartTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// Uses unscaled real time, so changes to Time.timeScale do not delay dismissal. For
        /// example, with AutoDismissTime 1.5 and a start at 10.0, dismissal happens on the first
        /// frame after 11.5.
        /// </summary>
        private void Update()
        {
            if (StartedWaitToAutoDismiss)
            {
                float timePassed = Time.realtimeSinceStartup - AutoDismissTimerStartTime;
                if (timePassed > View.GetAutoDismissTime())
                {
                    Dismiss();
                }
            }
        }

        /// <summary>
        /// Clearing the flag first means Continue fires once per wait, whether the timer or the
        /// input triggers it.
        /// </summary>
        private void Dismiss()
        {
            StartedWaitToAutoDismiss = false;
            View.Continue();
        }
    }
}
