/*
 * Fetches ads for a placement, given string attributes, and delivers them to a callback as a
 * queue. It also loads an ad with a bool callback and a timeout in seconds, and shows it.
 */
using System;
using System.Collections.Generic;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
	public interface DraperService
	{
		void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion);
		void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback, int timeoutSeconds);
		void Show(ShowCompletedDelegate showCompletedDelegate);
	}
}
