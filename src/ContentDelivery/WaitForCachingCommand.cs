/*
 * Holds the command sequence until the asset bundle cache reports ready, by retaining the command
 * and checking IsCachingReady in a coroutine that yields between checks, then releasing. If
 * caching never becomes ready, the command stays retained.
 */
using System.Collections;
using UnityEngine;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;
using strange.extensions.injector.api;

namespace BravoNor.ContentDelivery
{
    public class WaitForCachingCommand : TimedCommand
    {
        [Inject]
        public AssetBundleCacheInterface CachingInterface { private get; set; }

        [Inject]
        public AsyncScheduler AsyncScheduler { private get; set; }

        protected override void OnExecute()
        {
            Retain();
            AsyncScheduler.ScheduleCoroutine(WaitForCaching());
        }

        private IEnumerator WaitForCaching()
        {
            while(!CachingInterface.IsCachingReady)
            {
                yield return null;
            }
            Release();
        }
    }
}
