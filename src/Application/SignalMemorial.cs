/*
 * Remembers whether the download-complete signal has fired, so late listeners are not missed. A
 * one-shot listener added after injection sets the flag. AddOnce then calls back immediately once
 * the flag is set, and otherwise adds a one-shot listener to the signal.
 */
using BravoNor.ContentDelivery;
using System;
using UnityEngine;
using Action = System.Action;

namespace BravoNor.Application
{
    public class SignalMemorial
    {
        [Inject] public AssetBundleDownloadCompleteSignal SignalToRemember { private get; set; }

        private bool DidHappen;

        public SignalMemorial() {}

        [PostConstruct]
        public void PostConstruct() {
            SignalToRemember.AddOnce(ItHappened);
        }

        public void AddOnce(System.Action callback) {
            if (DidHappen) {
                callback();
            }
            else {
                SignalToRemember.AddOnce(callback);
            }
        }

        private void ItHappened()
        {
            DidHappen = true;
        }
    }
}
