/*
 * Adapts a DraperBase to the DraperService interface by passing GetAds, Load and Show straight
 * through with the same arguments.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Draper;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class DraperBaseWrapper : DraperService
    {
        /// <summary>
        /// Not marked for injection; it must be assigned before any of the forwarding methods is
        /// called.
        /// </summary>
        [UsedImplicitly]
        public DraperBase DraperBase { private get; set; }

        public void GetAds(string placementName, Dictionary<string, string> attributes,
            Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            DraperBase.GetAds(placementName, attributes, onCompletion);
        }

        /// <summary>
        /// The timeout is passed on exactly as given, in seconds.
        /// </summary>
        public void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback,
            int timeoutSeconds)
        {
            DraperBase.Load(placementName, attributes, hasLoadedCallback, timeoutSeconds);
        }

        public void Show(ShowCompletedDelegate showCompletedDelegate)
        {
            DraperBase.Show(showCompletedDelegate);
        }
    }
}
