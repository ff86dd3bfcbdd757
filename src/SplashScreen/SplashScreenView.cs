/*
 * View with a play button that stays hidden until ShowPlayButton activates it. Button presses are
 * re-dispatched as ButtonPressedSignal for the mediator.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SplashScreen
{
    public class SplashScreenView : View
    {
        public GameObject PlayButton;

        /// <summary>
        /// Created inline so that listeners can subscribe as soon as the view exists.
        /// </summary>
        public Signal ButtonPressedSignal = new Signal();

        public void ShowPlayButton()
        {
            PlayButton.SetActive(true);
        }

        public void HandleButtonPressed()
        {
            ButtonPressedSignal.Dispatch();
        }
    }
}
