/*
 * Placeholder DraperService that only logs a warning naming the call and, for GetAds and Load, the
 * placement. It never invokes the callbacks it is given, so a caller of GetAds or Load gets no
 * answer from it. HeroesDraperClientImpl.GetAds ends such a wait through its timeout.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Engine;

namespace BravoNor.Draper {
    [UsedImplicitly]    
    public class NullDraperService : DraperService
    {
        /// <summary>
        /// Logger supplied at construction and used for every warning.
        /// </summary>
        private readonly ChannelLogger ChannelLogger;
        
        public NullDraperService(ChannelLogger channelLogger)
        {
            ChannelLogger = channelLogger;
        }
        public void GetAds(string placementName, Dictionary<string, string> attributes,
            Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            ChannelLogger.LogWarning("DRAPER", "GetAds called before Draper initialized for placementName:"+placementName);
        }

        public void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback,
            int timeoutSeconds)
        {
            ChannelLogger.LogWarning("DRAPER", "Load called before Draper initialized for placementName:"+placementName);
        }

        public void Show(ShowCompletedDelegate showCompletedDelegate)
        {
            ChannelLogger.LogWarning("DRAPER", "Show called before Draper initialized");
        }
    }
}
