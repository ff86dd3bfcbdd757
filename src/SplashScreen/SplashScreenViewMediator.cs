/*
 * Decides what the splash screen does on registration. A returning user, one whose HasSeenPrologue
 * tag is positive, hears the splash sound, sees the play button and causes
 * SplashScreenIsReadySignal to be dispatched. A first-time user instead gets
 * ShowPrologueNarrativeSignal, and the play button is not shown. Pressing play dispatches
 * ShowWhateverIsAfterTheSplashScreenSignal once, however many presses follow.
 */
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using ShowWhateverIsAfterTheSplashScreenSignal = BravoNor.Common.ShowWhateverIsAfterTheSplashScreenSignal;

namespace BravoNor.SplashScreen
{
    public class SplashScreenIsReadySignal : Signal {}

    public class SplashScreenViewMediator : Mediator
    {
        [Inject]
        public SplashScreenView View { private get; set; }

        [Inject]
        public ShowPrologueNarrativeSignal ShowPrologueNarrativeSignal { private get; set; }

        [Inject]
        public SplashScreenIsReadySignal SplashScreenIsReadySignal { private get; set; }

        [Inject]
        public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public GenericSoundSignal SoundSignal { private get; set; }

        /// <summary>
        /// Latch for HandleButtonPressed; it is never reset, so this mediator moves past the splash
        /// screen only once.
        /// </summary>
        private bool HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched;

        public override void OnRegister()
        {
            if (UserHasSeenPrologueNarrative())
            {
                GenericSoundData genericSound = new GenericSoundData("Play_SplashScreen");
                SoundSignal.Dispatch(genericSound);

                // The listener is attached before the button becomes visible, so no press can
                // arrive unhandled.
                View.ButtonPressedSignal.AddListener(HandleButtonPressed);
                View.ShowPlayButton();
                SplashScreenIsReadySignal.Dispatch();
            }
            else
            {
                ShowPrologueNarrativeSignal.Dispatch();
            }
        }

        private bool UserHasSeenPrologueNarrative()
        {
            // Any tag value above zero counts as seen; ShowPrologueNarrativeCommand sets it to 1.
            return UserService.GetTagValue(UserTag.HasSeenPrologue) > 0;
        }

        private void HandleButtonPressed()
        {
            // With two quick taps, the first sets the latch and dispatches, and the second returns
            // here.
            if (HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched){ return; }
            HasShowWhateverIsAfterTheSplashScreenSignalBeenDispatched = true;
            ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
        }
    }
}
