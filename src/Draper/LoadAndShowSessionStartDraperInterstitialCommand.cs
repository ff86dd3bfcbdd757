/*
 * Loads the session start interstitial and asks to show it when ready. The order matters: the show
 * request must follow LoadRequested, which leaves Idle, so that the coordinator waits in
 * LoadingToShow.
 */
using BravoNor.Application;

namespace BravoNor.Draper
{
    public class LoadAndShowSessionStartDraperInterstitialCommand : HeroesCommand
    {
        [Inject]
        public HeroesDraperInterstitialCoordinator HeroesDraperInterstitialCoordinator { private get; set; }

        public override void Execute()
        {
            HeroesDraperInterstitialCoordinator.Load(DraperPlacementNames.SessionStartInterstitial);
            HeroesDraperInterstitialCoordinator.ShowWhenReady();
        }
    }
}
