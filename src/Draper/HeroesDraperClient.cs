/*
 * Works like DraperService but without attributes. GetAds reports success together with a queue
 * and takes a timeout, Load reports a bool, and ShowInterstitial takes a completion delegate.
 */
using System;
using System.Collections.Generic;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
	public interface HeroesDraperClient
	{
		void GetAds(string placementName, Action<bool, Queue<DraperNativeUnityAd>> onCompletion, int timeoutInSeconds);

		void Load(string placementName, Action<bool> onLoaded);

		void ShowInterstitial(ShowCompletedDelegate adFinishedCallbackTrueArgMeansAdWasClicked);
	}
}
