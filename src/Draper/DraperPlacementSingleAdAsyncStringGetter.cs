/*
 * Uses only the payload of the first returned ad as the string and leaves the queue untouched. A
 * null or empty queue logs a debug message and yields null, which the base class reports as
 * failure.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Engine;

namespace BravoNor.Draper
{
    public abstract class DraperPlacementSingleAdAsyncStringGetter : DraperPlacementAsyncStringGetter
    {
        protected override string GetStringFromAds(Queue<DraperNativeUnityAd> ads)
        {
            if (ads == null || ads.Count == 0)
            {
                ChannelLogger.LogDebug("DRAPER", "No ads returned for placement: " + GetPlacementName());
                return null;
            }
            var firstAd = ads.Peek();
            
            var stringFromAd = firstAd.GetPayload();
            return stringFromAd;
        }
    }
}
