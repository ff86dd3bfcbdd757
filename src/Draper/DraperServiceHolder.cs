/*
 * Acts as the DraperService by delegating to a replaceable inner service, which starts as a
 * NullDraperService that only logs warnings. A Load that throws is turned into a logged error and
 * a false callback. Every Show also dispatches DraperAdShownSignal.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using BravoNor.Engine;

namespace BravoNor.Draper
{
    public class DraperServiceHolder : DraperService
    {
        [Inject]
        [UsedImplicitly]
        public ChannelLogger ChannelLogger {private get; set; }
        
        [Inject]
        public DraperAdShownSignal DraperAdShownSignal { private get; set; }
        
        [UsedImplicitly]
        public DraperService DraperService { private get; set; }

        /// <summary>
        /// Installs the placeholder so calls made before a real service is assigned reach
        /// NullDraperService instead of a null reference.
        /// </summary>
        public DraperServiceHolder()
        {
            DraperService = new NullDraperService(ChannelLogger);
        }

        public void GetAds(string placementName, Dictionary<string, string> attributes,
            Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            DraperService.GetAds(placementName, attributes, onCompletion);
        }

        /// <summary>
        /// The caller's callback still gets false when the inner Load throws, so a waiting caller
        /// is not left without an answer.
        /// </summary>
        public void Load(string placementName, Dictionary<string, string> attributes, Action<bool> hasLoadedCallback, int timeoutSeconds)
        {
            try
            {
                DraperService.Load(placementName, attributes, hasLoadedCallback, timeoutSeconds);
            }
            catch (Exception e)
            {
                ChannelLogger.LogError("DRAPER", string.Format("Exception trying to load placement: {0}. Exception: {1}", placementName, e));
                hasLoadedCallback.Invoke(false);
            }
        }

        /// <summary>
        /// The signal fires right after Show is handed the callback, not when the ad finishes.
        /// </summary>
        public void Show(ShowCompletedDelegate showCompletedDelegate)
        {
            DraperService.Show(showCompletedDelegate);
            DraperAdShownSignal.Dispatch();
        }
    }
}
