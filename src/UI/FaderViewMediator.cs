/*
 * Animates the FaderView's alpha toward 1 on a show request and toward 0 on a hide request, over
 * the view's show or hide time. Time comes from TimeProvider's real time since startup. A request
 * stores which completion signal to raise and sets a start/end time window. LateUpdate then
 * interpolates between Start and Target each frame until the window ends, sets ReachedTarget, and
 * dispatches the stored signal once. A request made mid-fade begins from the alpha last applied.
 */
using BravoNor.Common;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
	public class FaderViewMediator : Mediator
    {
		[Inject]
		public FaderView View { private get; set; }
        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        /// <summary>
        /// Alphas from 0 to 1; Current is the value last sent to the view.
        /// </summary>
        private float Start = 0.0f;
        private float Current = 0.0f;
        private float Target = 0.0f;

        private float LerpStartTime = 0.0f;
        private float LerpEndTime = 0.0f;

        /// <summary>
        /// While false, LateUpdate animates. It starts false, so after SnapTo the first LateUpdate
        /// sees LerpEndTime -1, applies the target alpha at interpolator 1 and stops, with no
        /// signal because none is stored yet.
        /// </summary>
        private bool ReachedTarget;

        private Signal OnReachedTargetSignal;

		public override void OnRegister()
		{
            View.ShowRequestedSignal.AddListener(HandleShowRequested);
            View.HideRequestedSignal.AddListener(HandleHideRequested);

            var startAlpha = View.StartShown ? 1.0f : 0.0f;
            SnapTo(startAlpha);
		}

        public override void OnRemove()
        {
            View.ShowRequestedSignal.RemoveListener(HandleShowRequested);
            View.HideRequestedSignal.RemoveListener(HandleHideRequested);
        }

        private void HandleShowRequested()
        {
            // Overwrites any pending signal, so an interrupted fade never raises its own
            // completion signal.
            OnReachedTargetSignal = View.BecameFullyShownSignal;
            StartLerpTo(1.0f, View.ShowFaderTime);
        }

        private void HandleHideRequested()
        {
            OnReachedTargetSignal = View.BecameFullyHiddenSignal;
            StartLerpTo(0.0f, View.HideFaderTime);
        }

        private void StartLerpTo(float target, float time)
        {
            LerpStartTime = TimeProvider.GetRealTimeSinceStartup();
            LerpEndTime = LerpStartTime + time;
            // Starting from Current lets a reversal continue smoothly. For example, hiding while
            // at 0.6 animates from 0.6 down to 0.
            Start = Current;
            Target = target;
            ReachedTarget = false;
        }

        private void LateUpdate()
        {
            if (ReachedTarget == false)
            {
                float currentTime = TimeProvider.GetRealTimeSinceStartup();
                
                float interpolator = CalcInterpolator(currentTime, ref ReachedTarget);
                // With Start 0.6, Target 0 and interpolator 0.5, the alpha is 0.3.
                float lerpAlpha = Start + ((Target - Start) * interpolator);
                View.SetColorAlpha(lerpAlpha);
                Current = lerpAlpha;

                if (ReachedTarget && OnReachedTargetSignal != null)
                {
                    OnReachedTargetSignal.Dispatch();
                }
            }
        }

        private float CalcInterpolator(float currentTime, ref bool reachedTarget)
        {
            if (currentTime < LerpStartTime)
            {
                return 0.0f;
            }
            else if (currentTime >= LerpEndTime)
            {
                // A time of 0 makes the end equal the start, so it finishes on the first frame and
                // never reaches the division below.
                reachedTarget = true;
                return 1.0f;
            }

            // With start 10 s, end 12 s and now 11 s, this gives 0.5.
            return (currentTime - LerpStartTime) / (LerpEndTime - LerpStartTime);
        }

        private void SnapTo(float alpha)
        {
            Start = Current = Target = alpha;

            // An end time of -1 makes the next LateUpdate treat the snap as finished.
            LerpStartTime = -1.0f;
            LerpEndTime = -1.0f;
        }
	}
}
