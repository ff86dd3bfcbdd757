/*
 * Screen view for the first login prompt that turns the login and play taps into signals and can
 * hide the button group.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace BravoNor.Social
{
	public class InitialLoginPromptView : ScreenView<Action>
    {
        public GameObject RootButtonHolder;
        public float WaitForConflictDetectionTime;
        /// <summary>
        /// NonSerialized covers only OnLoginTappedSignal; both signals exist as soon as the view
        /// does, so listeners can subscribe at once.
        /// </summary>
        [NonSerialized]
        public Signal OnLoginTappedSignal = new Signal();
        public Signal OnPlayTappedSignal = new Signal();

        public void DoLogin() {
            this.OnLoginTappedSignal.Dispatch();
        }

        public void DoPlay() {
            this.OnPlayTappedSignal.Dispatch();
        }

        public void SetButtonVisibility(bool isVisible) {
            // An unassigned holder turns this into a no-op instead of an exception.
            if (RootButtonHolder != null) {
                RootButtonHolder.SetActive(isVisible);
            }
        }
    }
}
