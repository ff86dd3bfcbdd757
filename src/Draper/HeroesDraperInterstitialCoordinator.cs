/*
 * Loads an interstitial for a placement, then shows it when ready, shows it only if already ready,
 * or prevents showing.
 */
using LanroNix.DraperClient;
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
	public interface HeroesDraperInterstitialCoordinator
	{
		void Load(string placementName);
		
		void ShowWhenReady();

		void ShowIfReady(ShowCompletedDelegate adCompleteCallback = null);
		
		void PreventShowing();
	}
}
