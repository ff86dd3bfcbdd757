/*
 * Keeps one badge count per StoreButtonViewBadgeCountCategory and raises
 * StoreButtonViewBadgeCountChangedSignal on every write. After injection, Init subscribes to the
 * unfulfilled-purchase, offers-loaded, inventory and unopened-pack signals. It then seeds the
 * silver packs, unopened packs and unfulfilled purchases; new offers get no entry until offers
 * load. Each update recomputes its category from the owning service and overwrites it, and readers
 * sum either all entries or a chosen subset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Purchasing;

namespace BravoNor.Store
{
    public class StoreButtonViewBadgeCountAggregator : IStoreButtonViewBadgeCountAggregator
    {
        /// <summary>
        /// A category appears only after its first SetCountOfCategory call, and a category that is
        /// absent adds nothing to any total.
        /// </summary>
        private readonly Dictionary<StoreButtonViewBadgeCountCategory, int> BadgeCountsDictionary = 
            new Dictionary<StoreButtonViewBadgeCountCategory, int>();

        [Inject]
        public StoreButtonViewBadgeCountChangedSignal StoreButtonViewBadgeCountChangedSignal { private get; set; }

        [Inject]
        public UnfulfilledPurchaseTrackingChangedSignal UnfulfilledPurchaseTrackingChangedSignal { private get; set; }

        [Inject]
        public UnfulfilledPurchaseTracker UnfulfilledPurchaseTracker { private get; set; }

        [Inject]
        public INewStoreOffersTracker NewStoreOffersTracker { private get; set; }

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }

        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }

        [Inject]
        public UnopenedPackCountChangedSignal UnopenedPackCountChangedSignal { private get; set; }


        /// <summary>
        /// This runs after all [Inject] properties are set, so the services and signals used below
        /// are available.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            AddListeners();
            InitializeStartingValues();
        }

        private void AddListeners()
        {
            UnfulfilledPurchaseTrackingChangedSignal.AddListener(OnUnfulfilledPurchaseTrackingChanged);
            OnOffersLoadedSignal.AddListener(OnStoreOffersLoaded);
            // Any inventory change recomputes how many packs the current silver balance can buy.
            PlayerInventoryModifiedSignal.AddListener(UpdateNumberOfPacksWeCanBuyWithSilverCurrency);
            UnopenedPackCountChangedSignal.AddListener(UpdateUnopenedPacksCount);
        }

        private void InitializeStartingValues()
        {
            UpdateNumberOfPacksWeCanBuyWithSilverCurrency();
            UpdateUnopenedPacksCount();
            UpdateUnfulfilledPurchasesCount();
        }

        public void SetCountOfCategory(StoreButtonViewBadgeCountCategory badgeCountCategory, int count)
        {
            // The value is overwritten rather than added to, so repeated updates for a category
            // never accumulate. The change signal fires even when the value is unchanged.
            BadgeCountsDictionary[badgeCountCategory] = count;
            StoreButtonViewBadgeCountChangedSignal.Dispatch();
        }

        public int GetTotalCount()
        {
            var total = 0;
            foreach (var badgeCountCategory in BadgeCountsDictionary)
            {
                total += badgeCountCategory.Value;
            }

            return total;
        }
        
        /// <summary>
        /// Each stored entry is added once for every time its key appears in categories, so a
        /// repeated category counts more than once. For example, NewOffers=3 with [NewOffers,
        /// NewOffers] gives 6. An empty array gives 0.
        /// </summary>
        public int GetTotalCount(StoreButtonViewBadgeCountCategory[] categories)
        {
            var total = 0;
            foreach (var badgeCountCategory in BadgeCountsDictionary)
            {
                foreach (var category in categories)
                {
                    if (badgeCountCategory.Key == category)
                    {
                        total += badgeCountCategory.Value;
                    }
                }
            }

            return total;
        }

        private void OnUnfulfilledPurchaseTrackingChanged()
        {
            UpdateUnfulfilledPurchasesCount();
            // This reads the entry that UpdateUnfulfilledPurchasesCount has just written, so the
            // key is always present here.
            ChannelLogger.LogVerbose("OFFERS", $"Count of unfulfilled purchases (for badging) is {BadgeCountsDictionary[StoreButtonViewBadgeCountCategory.UnfulfilledPurchases]}");
        }

        private void OnStoreOffersLoaded(StoreOffers storeOffers)
        {
            // NewStoreOffersTracker decides how many of the loaded offers count as new.
            var numberOfNewOffers = NewStoreOffersTracker.GetCountOfNewOffers(storeOffers);
            SetCountOfCategory(StoreButtonViewBadgeCountCategory.NewOffers, numberOfNewOffers);
            ChannelLogger.LogVerbose("OFFERS", $"Count of new store offers (for badging) is {numberOfNewOffers}");
        }

        private void UpdateNumberOfPacksWeCanBuyWithSilverCurrency()
        {
            var numberOfPacksWeCanBuyWithSilver = SilverCardsInfoProvider.GetNumberOfPacksWeCanBuyWithCurrentSilverCurrency();
            SetCountOfCategory(StoreButtonViewBadgeCountCategory.AvailableSilverPacks, numberOfPacksWeCanBuyWithSilver);
        }

        private void UpdateUnopenedPacksCount()
        {
            var numberOfUnopenedPacks = UnopenedPacksService.GetPacksToOpen().Count();
            SetCountOfCategory(StoreButtonViewBadgeCountCategory.UnopenedPacks, numberOfUnopenedPacks);
        }

        private void UpdateUnfulfilledPurchasesCount()
        {
            var numberOfUnfulfilledPurchases = UnfulfilledPurchaseTracker.GetUnfulfilledPurchaseReceipts().Count;
            SetCountOfCategory(StoreButtonViewBadgeCountCategory.UnfulfilledPurchases, numberOfUnfulfilledPurchases);
        }
    }
}
