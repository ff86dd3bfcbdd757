/*
 * Client over the DraperService that attaches the attribute builder's current attributes to each
 * GetAds and Load request and logs the request. GetAds adds a timeout: it starts a timer and runs
 * a coroutine that polls every 0.1 seconds until the service has delivered a queue or the timer
 * expires. It then reports success with the queue or failure with null. Load uses a fixed
 * 10-second timeout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JetBrains.Annotations;
using LanroNix.DraperClient;
using LanroNix.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Draper
{
    [UsedImplicitly]
    public class HeroesDraperClientImpl : HeroesDraperClient
    {
        [Inject]
        public DraperService DraperService { private get; set; }
        
        [Inject]
        public DraperAttributesBuilderInterface AttributesBuilder { private get; set; }

        [Inject]
        public TimerFactory TimerFactory { private get; set; }
        
        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void GetAds(string placementName, Action<bool, Queue<DraperNativeUnityAd>> onCompletion, int timeoutInSeconds)
        {
            var attributes = AttributesBuilder.BuildCurrentAttributes();
            LogDraperRequest("GetAds", placementName, attributes);

            // The timer starts before the coroutine is scheduled, so the timeout also covers the
            // wait for the first poll.
            var timer = TimerFactory.GetTimer();
            timer.Start(timeoutInSeconds);
            
            RoutineRunner.StartCoroutine(DoGetAds(placementName, onCompletion, attributes, timer));
        }

        private void GetAds(string placementName, Dictionary<string, string> attributes, Action<Queue<DraperNativeUnityAd>> onCompletion)
        {
            DraperService.GetAds(placementName, attributes, onCompletion);
        }

        /// <summary>
        /// The service callback only stores the queue, and the loop turns it into the caller's
        /// callback. A null queue from the service looks the same as no answer yet and ends as a
        /// timeout. A queue that arrives after the timeout is dropped.
        /// </summary>
        private IEnumerator DoGetAds(string placementName, Action<bool,Queue<DraperNativeUnityAd>> onCompletion, Dictionary<string, string> attributes, ITimer timer)
        {
            var done = false;
            Queue<DraperNativeUnityAd> adQueue = null;
            GetAds(placementName, attributes, (ads) => adQueue = ads);
            while (!done)
            {
                // The queue is checked before the timer, so an answer that is present when time
                // runs out still counts as success.
                if (adQueue != null)
                {
                    done = true;
                    
                    ChannelLogger.LogVerbose("DRAPER", () => LogDraperSuccess(placementName, adQueue));
                    onCompletion.Invoke(true, adQueue);
                }
                else if (timer.TimeoutExceeded())
                {
                    done = true;
                    ChannelLogger.LogWarning("DRAPER", "DoGetAds timed out for placement: " + placementName);
                    onCompletion.Invoke(false, null);                    
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);    
                }
            }
        }

        /// <summary>
        /// ToArray lets the loop read the ads without dequeuing them, so logging leaves the queue
        /// intact.
        /// </summary>
        private string LogDraperSuccess(string placementName, Queue<DraperNativeUnityAd> adQueue)
        {
            var result = new StringBuilder("Draper response for ").Append(placementName).Append("\n");
            foreach (var ad in adQueue.ToArray())
            {
                result.AppendFormat("ad with clickTrackUrl:{0}\n{1}", ad.installTrackUrl, ad.GetPayload());
            }
            return result.ToString();
        }

        public void Load(string placementName, Action<bool> onLoaded)
        {
            var attributes = AttributesBuilder.BuildCurrentAttributes();
            LogDraperRequest("Load", placementName, attributes);

            // The load timeout is fixed at 10 seconds here, unlike GetAds, whose timeout comes
            // from the caller.
            DraperService.Load(placementName, attributes, onLoaded, 10);
        }

        public void ShowInterstitial(ShowCompletedDelegate adFinishedCallbackTrueArgMeansAdWasClicked)
        {
            // A null callback is replaced with an empty delegate so the service always gets a
            // delegate to invoke.
            DraperService.Show(adFinishedCallbackTrueArgMeansAdWasClicked ?? delegate { });
        }

        /// <summary>
        /// Builds the message inside a lambda handed to the debug logger. The attributes are copied
        /// into a SortedDictionary so they print in key order, each as an indented key: value line.
        /// </summary>
        private void LogDraperRequest(string methodName, string placementName, Dictionary<string, string> attributes)
        {
            ChannelLogger.LogDebug("DRAPER", () =>
            {
                var sortedAttrs = new SortedDictionary<string, object>();
                foreach (var oneAttribute in attributes)
                {
                    sortedAttrs.Add(oneAttribute.Key, oneAttribute.Value);
                }
                
                var message = new StringBuilder("Draper.").Append(methodName)
                    .AppendLine()
                    .Append("  placement: ").Append(placementName)
                    .AppendLine()
                    .Append("  attributes:")
                    .AppendLine();
                
                foreach (var kvp in sortedAttrs)
                {
                    message.Append("    ").Append(kvp.Key).Append(": ").Append(kvp.Value).AppendLine();
                }
                return message.ToString();
            });
        }
    }
}
