/*
 * Joins the payloads of all returned ads into one bracketed, comma-separated string; payloads a
 * and b become "[a,b]".
 */
using System.Collections.Generic;
using System.Text;
using LanroNix.DraperClient;
using BravoNor.Engine;

namespace BravoNor.Draper
{
    public abstract class DraperPlacementMultipleAdsAsyncStringGetter : DraperPlacementAsyncStringGetter
    {
        protected override string GetStringFromAds(Queue<DraperNativeUnityAd> ads)
        {
            // Null or empty input yields null, which the base class reports as failure.
            if (ads == null || ads.Count == 0)
            {
                ChannelLogger.LogDebug("DRAPER", "No ads returned for placement: " + GetPlacementName());
                return null;
            }

            var stringOut = new StringBuilder("[");
            
            // Dequeuing empties the caller's queue; a comma is added only while more ads remain,
            // so no trailing comma is written.
            while (ads.Count > 0)
            {
                var ad = ads.Dequeue();
                
                stringOut.Append(ad.GetPayload());
                
                if (ads.Count > 0)
                {
                    stringOut.Append(",");
                }
            }
            
            stringOut.Append("]"); 
            return stringOut.ToString();
        }
    }
}
