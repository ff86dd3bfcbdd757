/*
 * Connects a StoreButtonView to store state. It refreshes the badge from the aggregator whenever
 * badge counts change and updates the expiring-offer banner when offers load. On a tap it opens
 * the store either at the silver pack SKU or at the view's landing page. Every listener added in
 * OnRegister is removed in OnRemove.
 */
using System;
using strange.extensions.mediation.impl;
using System.Linq;

namespace BravoNor.Store
{
    public class StoreButtonViewMediator : Mediator
    {
        [Inject]
        public StoreButtonView View { private get; set; }

        [Inject]
        public ShowStoreSignal ShowStoreSignal { private get; set; }

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }

        [Inject]
        public IStoreButtonViewBadgeCountAggregator StoreButtonViewBadgeCountAggregator { private get; set; }

        [Inject]
        public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal { private get; set; }

        [Inject]
        public ShowStoreAtSilverPackSkuSignal ShowStoreAtSilverPackSkuSignal { private get; set; }

        public override void OnRegister()
        {
            View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
            StoreButtonViewBadgeCountChangedSignal.AddListener(SetBadgeCountFromAggregator);
            OnOffersLoadedSignal.AddListener(HandleStoreOffersLoaded);

            // The badge is set right away, so it is correct before the next change signal arrives.
            SetBadgeCountFromAggregator();
        }

        public override void OnRemove()
        {
            View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
            StoreButtonViewBadgeCountChangedSignal.RemoveListener(SetBadgeCountFromAggregator);
            OnOffersLoadedSignal.RemoveListener(HandleStoreOffersLoaded);
        }

        private void HandleStoreOffersLoaded(StoreOffers offers)
        {
            if (offers == null)
            {
                View.DisableExpiringOfferBanner();
                return;
            }

            // A null expiration, like null offers, hides the banner.
            var bannerExpirationTime = offers.GetSoonestExpirationWithBanner();
            if (bannerExpirationTime.HasValue)
            {
                View.SetExpiringOfferBanner(bannerExpirationTime.Value);
            }
            else
            {
                View.DisableExpiringOfferBanner();
            }
        }

        private void HandleButtonTapped()
        {
            // The silver pack shortcut is taken only when this button badges AvailableSilverPacks
            // and that count is above zero. For example, a count of 2 opens the store at the
            // silver SKU, while 0 opens LandingPage.
            if (View.BadgeCounterCategories.Contains(StoreButtonViewBadgeCountCategory.AvailableSilverPacks) 
                && StoreButtonViewBadgeCountAggregator.GetTotalCount(new [] {StoreButtonViewBadgeCountCategory.AvailableSilverPacks}) > 0)
            {
                ShowStoreAtSilverPackSkuSignal.Dispatch();
            }
            else
            {
                ShowStoreSignal.Dispatch(View.LandingPage);
            }
        }

        private void SetBadgeCountFromAggregator()
        {
            // Only the view's own categories are summed, so two buttons can show different badge
            // numbers from the same aggregator.
            var count = StoreButtonViewBadgeCountAggregator.GetTotalCount(View.BadgeCounterCategories.ToArray());

            View.SetNotificationBadgeCount(count);
        }
    }
}
