/*
 * Mediator that binds the persistent store view to store signals and to the badge-count
 * aggregator. On register it subscribes its handlers, marks the store model visible and not
 * loading, and runs the inventory and badge handlers once. On remove it unsubscribes, clears
 * visibility and cancels any running scroll tween. Loading offers fills a map from each offer to
 * its view object and builds a closure that marks a tab's offers as seen. Every tab switch,
 * whether from a button, a signal or ShowStore, goes through ShowStoreTab, which shows the tab and
 * then runs that closure.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Purchasing;
using BravoNor.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Store
{
    /// <summary>
    /// A coordination class that sets up and tears down the loaded persistent store view.
    /// The values in this mediator are updated through dependency injection. It is assumed
    /// that the data comes from the server or a local session value, as those signals include
    /// additional business logic to determine how and when to disseminate the new values.
    /// This mediator will listen to signals and update the view as necessary, as well as
    /// update any callbacks on the contained actions for things like notifying the server
    /// when actions have been taken on the view.
    /// </summary>
    public class PersistentStoreViewMediator : StoreViewMediator
    {
        [Inject]
        public PersistentStoreView View { private get; set; }

        [Inject]
        public UIBehaviorProgressTracker UIBehaviorProgressTracker { protected get; set; }

        [Inject]
        public INewStoreOffersTracker NewStoreOffersTracker { protected get; set; }

        /// <summary>
        /// Holds badge counts per category. This mediator writes the NewOffers count after marking
        /// offers seen, and reads the NewOffers total for the featured badge.
        /// </summary>
        [Inject]
        public IStoreButtonViewBadgeCountAggregator StoreButtonViewBadgeCountAggregator { private get; set; }

        // The badge count for new store offers
        [Inject]
        public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { protected get; set; }

        /// <summary>
        /// Set by AddOffersToView; ShowStoreTab skips it while no offers have been added yet.
        /// </summary>
        private Action<StoreTab> MarkOffersAsSeenAction;

        /// <summary>
        /// The scroll tween currently moving toward an offer. OnScrollerTweenDone sets it back to
        /// null, and FinishOnRemove cancels it if it is still set.
        /// </summary>
        private ScrollRectFocusTweener activeTween;

        /// <summary>
        /// Maps each built offer to its view so silver-currency focusing can find the view and its
        /// tab.
        /// </summary>
        private readonly Dictionary<StoreOffer, GameObject> OfferToOfferView = new Dictionary<StoreOffer, GameObject>();

        protected override StoreView GetView()
        {
            return View;
        }

        public override void FinishOnRegister()
        {
            UnfulfilledReceiptRegisteredSignal.AddListener(OnUnfulfilledReceiptRegistered);
            PackOpeningFinishedSignal.AddListener(HandlePackOpeningFinished);
            View.TabButtonPressedSignal.AddListener(HandleTabSelected);
            ShowStoreTabSignal.AddListener(HandleShowStoreTabSignal);

            StoreButtonViewBadgeCountChangedSignal.AddListener(SetFeaturedBadgeCountFromAggregator);

            // These model flags are read by ShowStoreCommand and the silver-pack command to decide
            // whether to address the open store or load a new one.
            PersistentStoreModel.PersistentStoreVisible = true;
            PersistentStoreModel.IsLoading = false;

            // Runs the inventory and badge handlers once so the view reflects the current state
            // without waiting for the next signal.
            HandlePlayerInventoryUpdated();
            SetFeaturedBadgeCountFromAggregator();
        }

        public override void FinishOnRemove()
        {
            UnfulfilledReceiptRegisteredSignal.RemoveListener(OnUnfulfilledReceiptRegistered);
            PackOpeningFinishedSignal.RemoveListener(HandlePackOpeningFinished);
            View.TabButtonPressedSignal.RemoveListener(HandleTabSelected);
            ShowStoreTabSignal.RemoveListener(HandleShowStoreTabSignal);
            StoreButtonViewBadgeCountChangedSignal.RemoveListener(SetFeaturedBadgeCountFromAggregator);

            PersistentStoreModel.PersistentStoreVisible = false;
            PersistentStoreModel.IsLoading = false;
            if (activeTween != null)
            {
                activeTween.Cancel();
            }
        }

        protected void HandleShowStoreTabSignal(StoreTab tab)
        {
            // Storing the tab as the view default means a later ShowStore opens that tab as well.
            View.DefaultStoreTab = tab;
            ShowStoreTab(tab);
        }

        protected override void AddOffersToView(StoreOffers storeOffers)
        {
            // Cleared first so entries from a previous load are dropped before the three
            // placements refill the map.
            OfferToOfferView.Clear();
            AddOffersToView("packs", storeOffers);
            AddOffersToView("gems", storeOffers);
            AddOffersToView("featured", storeOffers);

            AddListenerToMarkTabOffersAsSeen(storeOffers);
        }

        private void AddListenerToMarkTabOffersAsSeen(StoreOffers storeOffers)
        {
            // Assignment replaces any earlier closure, so only the latest loaded offers are
            // marked. The closure captures this storeOffers instance.
            MarkOffersAsSeenAction = (StoreTab storeTab) =>
            {
                ChannelLogger.LogDebug("OFFERS", $"Marking tab items as seen: {storeTab}");

                string placement = GetPlacementFromStoreTab(storeTab);
                IList<StoreOffer> offersToMark = storeOffers.GetOffersByPlacement(placement);
                for (int i = 0; i < offersToMark.Count; i++)
                {
                    StoreOffer storeOffer = offersToMark[i];
                    // Offers without a badge key are skipped, because there is no key to record
                    // them by.
                    if (!String.IsNullOrEmpty(storeOffer.BadgeKey))
                    {
                        NewStoreOffersTracker.MarkAsHasSeenOffer(storeOffer.BadgeKey);
                    }
                }

                // The new-offer count is recomputed over all offers, not just this tab, and
                // written to the aggregator under NewOffers.
                int countOfNewOffers = NewStoreOffersTracker.GetCountOfNewOffers(storeOffers);
                StoreButtonViewBadgeCountAggregator.SetCountOfCategory(
                    StoreButtonViewBadgeCountCategory.NewOffers, countOfNewOffers);
            };
        }

        private string GetPlacementFromStoreTab(StoreTab storeTab)
        {
            switch (storeTab)
            {
                case StoreTab.Packs:
                    return "packs";
                case StoreTab.Gems:
                    return "gems";
                case StoreTab.Featured:
                    return "featured";
                default:
                    // Any other tab, including Default, falls back to the packs placement.
                    return "packs"; // default placement
            }
        }

        /// <summary>
        /// Extensible to support various offer types across tabs.
        /// </summary>
        protected override GameObject GameObjectForPlacement(string placement, StoreOffer storeOffer)
        {
            // The switch is on fulfillment type. Gems offers must be SingleSkuStoreOfferData or
            // the cast throws InvalidCastException, and pack offers go on to a switch on offer
            // type.
            switch (storeOffer.FulfillmentType)
            {
                case "gems":
                    return BuildGemsStoreOffer((SingleSkuStoreOfferData)storeOffer);
                case "pack":
                    return GameObjectForPacksPlacement(storeOffer);

                default:
                    // Any other fulfillment type throws, with the offer included in the message.
                    throw new Exception($"Unsupported fulfillmentType: {storeOffer.FulfillmentType} in storeOffer:{storeOffer}");
            }
        }

        protected override void FocusOnFirstSilverCurrencySku()
        {
            bool foundSilverContaining = false;
            // Every offer with a silver purchase SKU is visited. Each match switches tabs and
            // overwrites activeTween, so the last match visited is the one left in focus.
            foreach(var offer in OfferToOfferView.Keys)
            {
                if (!offer.ContainsSilverPurchaseSku())
                    continue;

                foundSilverContaining = true;
                GameObject offerView = OfferToOfferView[offer];
                StoreTab storeTab = View.GetOwningTab(offerView);
                View.ShowTab(storeTab);

                // Need to force update here to get tween to work
                Canvas.ForceUpdateCanvases();

                // An offer outside any ScrollRect still sets foundSilverContaining, so the Packs
                // fallback below does not run for it.
                ScrollRect scrollRect = offerView.GetComponentInParent<ScrollRect>();
                if (scrollRect == null)
                {
                    continue;
                }

                activeTween = ScrollRectFocusTweener.CreateOrReplace(scrollRect);
                // Uses zero offsets and the view's tween time and easing; OnScrollerTweenDone
                // clears activeTween when the tween ends.
                activeTween.SetParameters((RectTransform)offerView.transform, 0, 0, View.FocusTweenTime, View.FocusTweenType);
                activeTween.StartTween(OnScrollerTweenDone);
            }

            if (!foundSilverContaining)
            {
                View.ShowTab(StoreTab.Packs);
            }
        }

        private void OnScrollerTweenDone()
        {
            activeTween = null;
        }

        /// <summary>
        /// Extensible to support various pack offer types.
        /// </summary>
        protected GameObject GameObjectForPacksPlacement(StoreOffer storeOffer)
        {
            // Sku offers must be SingleSkuStoreOfferData and choice offers
            // PackStoreComboOfferData, or the cast throws; any other type throws.
            switch (storeOffer.Type)
            {
                case "sku":
                    return BuildPackStoreOffer((SingleSkuStoreOfferData)storeOffer);

                case "choice":
                    return BuildPackComboStoreOffer((PackStoreComboOfferData)storeOffer);

                default:
                    throw new Exception($"Unsupported offer type: {storeOffer.Type}");
            }
        }

        protected override void AddOfferGameObjectToView(string placement, StoreOffer offer, GameObject offerView)
        {
            // The map is filled before the placement switch, so an offer with an unknown placement
            // is recorded but never parented into a tab.
            OfferToOfferView[offer] = offerView;
            switch (placement)
            {
                case "packs":
                    View.AddOfferToPacks(offerView);
                    break;
                case "gems":
                    View.AddOfferToGems(offerView);
                    break;
                case "featured":
                    View.AddOfferToFeatured(offerView);
                    break;
            }
        }

        protected override void ShowStore()
        {
            // Default means no tab was requested, so Packs is used. If ShowStoreTabSignal set Gems
            // earlier, the store opens on Gems instead.
            StoreTab defaultStoreTab = View.DefaultStoreTab == StoreTab.Default ?
                StoreTab.Packs : View.DefaultStoreTab;
            ShowStoreTab(defaultStoreTab);
        }

        protected void HandleTabSelected(StoreTab storeTab)
        {
            // Button presses that arrive before Ready is set are ignored.
            if (!Ready)
            {
                return;
            }

            ShowStoreTab(storeTab);
        }

        protected override void FinishClosing()
        {
            UIBehaviorProgressTracker.HandleClosedStore();
            NotifyGameOverFlowCoordinatorExtraScreenClosedSignal.Dispatch();
        }

        void ShowStoreTab(StoreTab storeTab)
        {
            View.ShowTab(storeTab);
            // This is null until offers have been added, so switching tabs before then marks
            // nothing.
            MarkOffersAsSeenAction?.Invoke(storeTab);
        }

        private void SetFeaturedBadgeCountFromAggregator()
        {
            // The NewOffers total drives the featured tab badge, and a total of zero or less hides
            // it.
            int badgeCountOfNewOffers = StoreButtonViewBadgeCountAggregator.GetTotalCount(
                StoreButtonViewBadgeCountCategory.NewOffers);
            View.SetFeaturedOfferNotificationBadgeCount(badgeCountOfNewOffers);
        }
    }
}
