/*
 * Base for getters that turn the ads of one Draper placement into a string. GetString asks
 * HeroesDraperClient for the ads of GetPlacementName with a 15-second timeout. ProcessLoadedAdds
 * then either hands the queue to the subclass's GetStringFromAds or logs a warning. The caller's
 * callback reports success only when the fetch succeeded and the subclass returned a non-null
 * string.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using UnityEngine.Assertions;

namespace BravoNor.Draper
{
    public abstract class DraperPlacementAsyncStringGetter : AsyncStringGetter
    {
        [Inject]
        [UsedImplicitly]
        public HeroesDraperClient HeroesDraperClient { private get; set; }
        [Inject]
        [UsedImplicitly]
        public ChannelLogger ChannelLogger { protected get; set; }
        
        private const int TIMEOUT_IN_SECONDS = 15;

        public abstract string GetPlacementName();
        
        /// <summary>
        /// Return null to report failure, since the nullness of the result sets the success flag
        /// passed to the caller.
        /// </summary>
        protected abstract string GetStringFromAds(Queue<DraperNativeUnityAd> ads);
        
        public void GetString(Action<bool, string> onCompletion)
        {
            HeroesDraperClient.GetAds(GetPlacementName(), (getAdsSuccess, ads) =>
            {
                ProcessLoadedAdds(getAdsSuccess, ads, onCompletion);
            }, TIMEOUT_IN_SECONDS);
        }
        
        private void ProcessLoadedAdds(bool getAdsSuccess, Queue<DraperNativeUnityAd> ads, Action<bool, string>
            onCompletion) {
            if (getAdsSuccess)
            {
                var stringFromAd = GetStringFromAds(ads);
                onCompletion.Invoke(stringFromAd != null, stringFromAd);
            }
            else
            {
                ChannelLogger.LogWarning("DRAPER", "Get ads failed for placement: " + GetPlacementName());
                onCompletion.Invoke(false, null);
            }
        }
    }
}
