/*
 * Hides the initial screen and then moves on past the splash screen by dispatching two injected
 * signals in that order; InitScreenViewMediator listens for the first one and destroys its view.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.SplashScreen;

namespace Assets.Scripts.SplashScreen
{
    public class HideInitScreenCommand : TimedCommand
    {
		[Inject]
		public HideInitScreenSignal HideIntroScreenSignal { private get; set; }

		[Inject]
		public ShowWhateverIsAfterTheSplashScreenSignal ShowWhateverIsAfterTheSplashScreenSignal { private get; set; }

        protected override void OnExecute()
        {
            HideIntroScreenSignal.Dispatch();
			ShowWhateverIsAfterTheSplashScreenSignal.Dispatch();
        }
    }
}
