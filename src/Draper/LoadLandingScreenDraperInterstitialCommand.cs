/*
 * Preloads the landing screen interstitial only when the requested screen is named
 * "LandingScreen". It only loads, so showing is left to a later ShowWhenReady or ShowIfReady call.
 */
using BravoNor.Application;

namespace BravoNor.Draper
{
    public class LoadLandingScreenDraperInterstitialCommand : HeroesCommand
    {
        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        [Inject]
        public ScreenRequest ScreenRequest { private get; set; }

        public override void Execute()
        {
            if (ScreenRequest.Name == "LandingScreen")
            {
                HeroesDraperInterstitialCoordinator.Load(DraperPlacementNames.LandingScreenInterstitial);
            }
        }
    }
}
