/*
 * Builds store offers through three asynchronous calls in a row: the catalog, then the targeted
 * offers, then platform prices for the cash SKUs those offers name. Each placement's offers are
 * then converted, and any that cannot be shown are dropped. The result is cached in
 * StoreOffersHolder, and while it is cached both public methods answer at once from the cache.
 * Actions given to WhenOffersAreAvailable wait in a queue that is emptied whenever offers become
 * available. The Loading flag keeps loads to one chain at a time. A failure at any step clears the
 * flag, logs a warning and dispatches the not-available signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using ValidationAndParsing;

namespace BravoNor.Store
{
    /// <summary>
    /// Builds the store's offers from the targeted offers, the catalog and the platform store's
    /// prices, and keeps them in the offers holder until it is invalidated. Offers name catalog
    /// SKUs; the store offers carry their ids on this platform. An offer is left out when it has
    /// expired, needs a hero the player lacks, names a SKU the catalog does not know, or sells
    /// for cash a product the platform store has no price for; a first-eligible offer becomes its
    /// first inner offer that is not left out.
    /// </summary>
    public class UnityStoreOffersService : StoreOffersService
    {
        [Inject]
        public TargetedOffersService TargetedOffersService { private get; set; }
        [Inject]
        public PlatformStoreService PlatformStoreService { private get; set; }
        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject]
        public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }
        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal { private get; set; }
        [Inject]
        public OnOffersNotAvailableSignal OnOffersNotAvailableSignal { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Actions queued while no offers are cached; each one runs once and is then removed.
        /// </summary>
        private readonly List<Action<StoreOffers>> WaitingActions = new List<Action<StoreOffers>>();
        /// <summary>
        /// True from the start of a load chain until it succeeds or fails.
        /// </summary>
        private bool Loading;

        public void LoadPersistentStoreOffersAsync()
        {
            StoreOffers cachedOffers = StoreOffersHolder.GetStoreOffers();
            if (cachedOffers != null)
            {
                // A cached result skips the chain but still dispatches the loaded signal and runs
                // any queued actions.
                HandleOffersAvailable(cachedOffers);
                return;
            }
            if (Loading)
            {
                // A call made during a load queues nothing and returns; the running chain will
                // answer.
                return;
            }
            Loading = true;
            CatalogService.GetCatalog((catalogLoaded, catalog) =>
            {
                if (!catalogLoaded)
                {
                    HandleFailure(new StoreOffersServiceException("No catalog"));
                    return;
                }
                TargetedOffersService.GetOffers((offersLoaded, offers) =>
                {
                    if (!offersLoaded)
                    {
                        HandleFailure(new StoreOffersServiceException("No targeted offers"));
                        return;
                    }
                    // Prices are asked for once per cash platform SKU across all placements,
                    // including the inner offers of first-eligible offers.
                    PlatformStoreService.StoreDataForSkus(GetCashPlatformSkuIds(offers.Values.SelectMany(o => o), catalog), (pricesLoaded, storeData) =>
                    {
                        if (!pricesLoaded)
                        {
                            HandleFailure(new NoPlatformStoreDataException("No prices from the platform store"));
                            return;
                        }
                        StoreOffers storeOffers = new StoreOffers();
                        foreach (KeyValuePair<string, IList<Offer>> placement in offers)
                        {
                            // Each placement keeps its key. Offers that convert to null are
                            // filtered out, so a placement can end up with an empty list.
                            storeOffers.OffersByPlacement[placement.Key] = placement.Value
                                .Select(offer => ToStoreOffer(offer, catalog, storeData)).Where(offer => offer != null).ToList();
                        }
                        Loading = false;
                        // The cache is set before the actions run, so an action that calls back
                        // into this service is answered from the cache.
                        StoreOffersHolder.SetStoreOffers(storeOffers);
                        HandleOffersAvailable(storeOffers);
                    });
                });
            });
        }

        public void WhenOffersAreAvailable(Action<StoreOffers> action)
        {
            StoreOffers cachedOffers = StoreOffersHolder.GetStoreOffers();
            if (cachedOffers != null)
            {
                action(cachedOffers);
                return;
            }
            // The action waits until a later load succeeds; this call starts no load.
            WaitingActions.Add(action);
        }

        private void HandleOffersAvailable(StoreOffers storeOffers)
        {
            OnOffersLoadedSignal.Dispatch(storeOffers);
            // Copying and clearing the queue before the loop means an action that adds to the
            // queue cannot change the list being looped over, and each action runs once.
            List<Action<StoreOffers>> actions = new List<Action<StoreOffers>>(WaitingActions);
            WaitingActions.Clear();
            foreach (Action<StoreOffers> action in actions)
            {
                action(storeOffers);
            }
        }

        /// <summary>
        /// Queued actions stay queued here; only a later successful load runs them.
        /// </summary>
        private void HandleFailure(StoreOffersServiceException exception)
        {
            Loading = false;
            Logger.LogWarning(LogChannels.OFFERS, "[UnityStoreOffersService] " + exception.Message);
            OnOffersNotAvailableSignal.Dispatch();
        }

        /// <summary>
        /// A SKU offer gives its one id, a choice offer all its ids, and a first-eligible offer the
        /// ids of its inner offers, found recursively. Other offer types give none. Unknown SKUs,
        /// SKUs with no platform id and non-cash SKUs are skipped. Example: two offers naming the
        /// same cash SKU add its platform id once.
        /// </summary>
        private List<string> GetCashPlatformSkuIds(IEnumerable<Offer> offers, Catalog catalog)
        {
            var skuIds = new List<string>();
            foreach (Offer offer in offers)
            {
                var firstEligible = offer as FirstEligibleOffer;
                IEnumerable<string> offerSkuIds = firstEligible != null ? GetCashPlatformSkuIds(firstEligible.Offers, catalog)
                    : offer is SkuOffer ? new[] { ((SkuOffer)offer).SkuId }
                    : offer is ChoiceOffer ? ((ChoiceOffer)offer).SkuIds : Enumerable.Empty<string>();
                foreach (string skuId in offerSkuIds)
                {
                    Sku sku = catalog.GetSku(skuId);
                    string platformSkuId = sku == null ? null : GetPlatformSkuId(sku);
                    if (platformSkuId != null && sku.Currency == PriceCurrencyTypes.CASH && !skuIds.Contains(platformSkuId))
                    {
                        skuIds.Add(platformSkuId);
                    }
                }
            }
            return skuIds;
        }

        /// <summary>
        /// A first-eligible offer becomes the first inner offer that converts to non-null, or null
        /// when none does. Its own expiration and hero requirement are not checked.
        /// </summary>
        private StoreOffer ToStoreOffer(Offer offer, Catalog catalog, IDictionary<string, StoreData> storeData)
        {
            var firstEligible = offer as FirstEligibleOffer;
            if (firstEligible != null)
            {
                return firstEligible.Offers.Where(inner => inner != null)
                    .Select(inner => ToStoreOffer(inner, catalog, storeData)).FirstOrDefault(storeOffer => storeOffer != null);
            }
            // An offer is dropped if it has expired (an expiration at or before now, in UTC) or if
            // the player lacks its required hero.
            if (offer == null || (offer.Expiration.HasValue && offer.Expiration.Value <= DateTime.UtcNow) || !HasRequiredHero(offer))
            {
                return null;
            }
            var skuOffer = offer as SkuOffer;
            var choiceOffer = offer as ChoiceOffer;
            SingleSkuStoreOfferData storeOffer;
            if (skuOffer != null)
            {
                storeOffer = new SingleSkuStoreOfferData { Type = "sku", Name = offer.Heading };
                // The single SKU must resolve, or the whole offer is dropped.
                if (!SetSku(storeOffer, skuOffer.SkuId, catalog, storeData))
                {
                    return null;
                }
            }
            else if (choiceOffer != null && choiceOffer.SkuIds.Count >= 2)
            {
                // Only the first two SKU ids are used. The first fills the combo's own SKU fields;
                // the second is resolved into a scratch object and copied into the Sku2 fields.
                var comboOffer = new PackStoreComboOfferData { Type = "choice" };
                var secondSku = new SingleSkuStoreOfferData();
                if (!SetSku(comboOffer, choiceOffer.SkuIds[0], catalog, storeData) || !SetSku(secondSku, choiceOffer.SkuIds[1], catalog, storeData))
                {
                    return null;
                }
                comboOffer.Sku2Id = secondSku.SkuId;
                comboOffer.Sku2Price = secondSku.Price;
                comboOffer.Sku2Currency = secondSku.SkuCurrency;
                comboOffer.Name = choiceOffer.SkuNames == null ? null : choiceOffer.SkuNames[0];
                comboOffer.Sku2Name = choiceOffer.SkuNames == null ? null : choiceOffer.SkuNames[1];
                storeOffer = comboOffer;
            }
            else
            {
                // Any other offer type, or a choice with fewer than two SKU ids, is dropped.
                return null;
            }
            // Only the first adornment of each type counts. A missing adornment list means no
            // banner and no small text.
            ImageAdornment angledBanner = offer.ImageAdornments == null ? null : offer.ImageAdornments.FirstOrDefault(a => a.Type == "angledBanner");
            ImageAdornment smallImage = offer.ImageAdornments == null ? null : offer.ImageAdornments.FirstOrDefault(a => a.Type == "smallImage");
            storeOffer.ImageName = offer.Image;
            storeOffer.Heading = offer.Heading;
            storeOffer.HeadingColor = offer.HeadingColor;
            storeOffer.BackgroundColor = offer.BackgroundColor;
            storeOffer.Description = offer.Description;
            storeOffer.ShowAngledBanner = angledBanner != null;
            storeOffer.AngledBannerText = angledBanner == null ? null : angledBanner.Text;
            // The banner counts as an expiration banner only when it exists and the offer has an
            // expiration.
            storeOffer.AngledBannerIsExpiration = angledBanner != null && offer.Expiration.HasValue;
            storeOffer.Expiration = offer.Expiration;
            storeOffer.SpecialOfferText = offer.SpecialOfferText;
            storeOffer.SmallAdornmentText = smallImage == null ? null : smallImage.Text;
            storeOffer.IsTutorial = offer.IsTutorial;
            storeOffer.HeroRequired = offer.HeroRequired;
            storeOffer.BadgeKey = offer.BadgeKey;
            return storeOffer;
        }

        /// <summary>
        /// Cash prices are the platform store's; gem and silver prices are the catalog's cost.
        /// </summary>
        private bool SetSku(SingleSkuStoreOfferData storeOffer, string skuId, Catalog catalog, IDictionary<string, StoreData> storeData)
        {
            // Fails and logs the catalog id when the SKU or its product is unknown or the SKU has
            // no platform id. A cash SKU also fails when the platform store has no data for it;
            // non-cash SKUs need no store data.
            Sku sku = catalog.GetSku(skuId);
            Product product = sku == null ? null : catalog.GetProduct(sku.ProductId);
            string platformSkuId = sku == null ? null : GetPlatformSkuId(sku);
            StoreData platformData = null;
            if (product == null || platformSkuId == null
                || (sku.Currency == PriceCurrencyTypes.CASH && (storeData == null || !storeData.TryGetValue(platformSkuId, out platformData))))
            {
                Logger.LogWarning(LogChannels.OFFERS, "[UnityStoreOffersService] Offer left out: cannot sell SKU " + skuId);
                return false;
            }
            // The store offer carries the platform SKU id, not the catalog id.
            storeOffer.SkuId = platformSkuId;
            // The enum name is lowercased, so CASH becomes "cash".
            storeOffer.SkuCurrency = sku.Currency.ToString().ToLowerInvariant();
            // platformData can only be set for cash SKUs, so cash shows the formatted platform
            // price and other currencies show the catalog cost.
            storeOffer.Price = platformData != null ? platformData.PriceWithCurrencyAndFormat : sku.Cost.ToString();
            // A product that grants any gems is fulfilled as gems; every other product as a pack.
            storeOffer.FulfillmentType = product.Gems > 0 ? "gems" : "pack";
            return true;
        }

        private string GetPlatformSkuId(Sku sku)
        {
            // Both callers skip the SKU when this returns null.
            return sku.GetSkuIdForPlatform(PurchasingPlatformProvider.GetPurchasingPlatform());
        }

        private bool HasRequiredHero(Offer offer)
        {
            // An offer with no required hero always passes. Otherwise the local inventory must be
            // loaded and contain that hero, so hero-locked offers are dropped while there is no
            // inventory.
            return string.IsNullOrEmpty(offer.HeroRequired)
                || (PlayerInventoryHolder.HasLocalPlayerInventory() && PlayerInventoryHolder.GetLocalPlayerInventory().Heroes.ContainsKey(offer.HeroRequired));
        }
    }
}
