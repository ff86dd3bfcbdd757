/*
 * Caches the latest StoreOffers and schedules their expiry. Setting offers cancels any pending
 * timer coroutine and computes the next invalidation time. That time is the earlier of now plus a
 * configured cache lifetime (read from GatsClient, default 20 minutes) and the soonest future
 * expiration shown on an angled banner. A coroutine on the RoutineRunner waits until then and
 * dispatches ForceStoreCacheInvalidationSignal followed by RequestStoreContentSignal. Invalidate
 * only drops the cached offers and leaves any running timer alone.
 */
using System;
using System.Collections;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Store
{
    public class StoreOffersHolder : Invalidatable
    {
        /// <summary>
        /// Config key for the maximum cache lifetime in minutes; a value below 1 removes the time
        /// cap.
        /// </summary>
        public const string MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES_GATS_KEY = "MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES";
        private const int DEFAULT_CACHE_TIME_IN_MINUTES = 20;

        /// <summary>
        /// null until SetStoreOffers is called, and null again after Invalidate.
        /// </summary>
        private StoreOffers StoreOffers;

        [Inject]
        public IRoutineRunner RoutineRunner { private get; set; }

        [Inject]
        public ForceStoreCacheInvalidationSignal ForceStoreCacheInvalidationSignal { private get; set; }

        [Inject]
        public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Recomputed on every SetStoreOffers; null means no invalidation coroutine was started.
        /// </summary>
        protected DateTime? NextCacheInvalidation;
        protected IEnumerator ScheduledCacheInvalidation; // Machinery needed to cancel the invalidation coroutine.

        public StoreOffersHolder() { }

        /// <summary>
        /// storeOffers must not be null, because computing the expiration calls
        /// GetSoonestExpirationWithBanner on it.
        /// </summary>
        public void SetStoreOffers(StoreOffers storeOffers)
        {
            StoreOffers = storeOffers;
            UpdateExpirationTimer();
        }

        public virtual StoreOffers GetStoreOffers()
        {
            return StoreOffers;
        }

        public void Invalidate()
        {
            StoreOffers = null;
        }

        private void UpdateExpirationTimer()
        {
            // Cancelling first keeps only one timer pending when offers are replaced before the
            // previous timer fires.
            CancelAnyScheduledCacheInvalidation();
            ScheduleNextExpiration();
        }

        private void CancelAnyScheduledCacheInvalidation()
        {
            if (null == ScheduledCacheInvalidation)
            {
                return;
            }

            ChannelLogger.LogDebug("MTX", "Cancelling scheduled invalidation");
            // Stopping works by enumerator instance, so this must be the same object that was
            // passed to StartCoroutine.
            RoutineRunner.StopCoroutine(ScheduledCacheInvalidation);
        }

        private void ScheduleNextExpiration()
        {
            NextCacheInvalidation = CalculateNextCacheExpiration();
            ChannelLogger.LogDebug("MTX", "Next store offers invalidation:" + NextCacheInvalidation);

            // With no cap and no banner expiration, no timer runs and the offers stay cached until
            // invalidated some other way.
            if (!NextCacheInvalidation.HasValue)
            {
                return;
            }

            ScheduledCacheInvalidation = InvalidateWhenCacheExpires();
            RoutineRunner.StartCoroutine(ScheduledCacheInvalidation);
        }

        private DateTime? CalculateNextCacheExpiration()
        {
            int cacheTimeInMinutes = GatsClient.GetIntegerProperty(MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES_GATS_KEY, DEFAULT_CACHE_TIME_IN_MINUTES);
            // For example, 20 gives now plus 20 minutes, while 0 or a negative value gives null,
            // meaning no cap.
            DateTime? maxCacheExpiration = cacheTimeInMinutes < 1 ? null : (DateTime?)DateTimeFactory.UtcNow().AddMinutes(cacheTimeInMinutes);
            DateTime? nextExpirationWithBanner = StoreOffers.GetSoonestExpirationWithBanner();
            ChannelLogger.LogDebug("MTX", "Calculating store offers invalidation. nextOfferExpiration: " + nextExpirationWithBanner + ", maxCacheExpiration: " + maxCacheExpiration);

            if (!nextExpirationWithBanner.HasValue && !maxCacheExpiration.HasValue)
            {
                return null;
            }
            // With no banner expiration, the cap stands in for it, so the comparison below always
            // has two values.
            nextExpirationWithBanner = nextExpirationWithBanner ?? maxCacheExpiration;

            if (!maxCacheExpiration.HasValue)
            {
                return nextExpirationWithBanner;
            }

            // Returns the earlier time, with ties going to the banner time. For example, a cap of
            // 10:20 and a banner of 10:05 gives 10:05.
            return DateTime.Compare(maxCacheExpiration.Value, nextExpirationWithBanner.Value) < 0
                ? maxCacheExpiration
                : nextExpirationWithBanner.Value;
        }

        private IEnumerator InvalidateWhenCacheExpires()
        {
            if (!NextCacheInvalidation.HasValue)
            {
                ChannelLogger.LogWarning("MTX", "Next cache invalidation has no value in invalidation coroutine");
                yield break;
            }

            // Waits the seconds remaining until the invalidation time; for example, 10:05 with the
            // clock at 10:00 waits 300 seconds.
            yield return new WaitForSeconds((float)NextCacheInvalidation.Value.Subtract(DateTime.UtcNow).TotalSeconds);
            ChannelLogger.LogDebug("MTX", "Invalidating store offers cache");
            // Invalidation is signalled first and only then is new content requested, so the
            // reload follows the clearing.
            ForceStoreCacheInvalidationSignal.Dispatch();
            ChannelLogger.LogDebug("MTX", "Requesting store offers");
            RequestStoreContentSignal.Dispatch();
        }
    }
}
