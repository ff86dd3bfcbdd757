/*
 * Decides whether a store tutorial should appear and finds the offer and SKU it uses. A tutorial
 * is needed when its user tag is not above zero and the player has made no purchases. It is shown
 * only if, in addition, the tutorial offer maps to a catalog SKU the player can afford in gems.
 * The tutorial offer is the first offer flagged IsTutorial in the holder's cached offers, and for
 * a combo offer the cheaper of its two SKUs is used.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class StoreTutorialModel
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public StoreOffersHolder StoreOffersHolder { private get; set; }

        [Inject]
        public CatalogHolder CatalogHolder { private get; set; }

        [Inject]
        public PurchaseInfoProvider PurchaseInfoProvider { private get; set; }

        public StoreTutorialModel() {}

        /// <summary>
        /// Gated by the HasSeenStore tag, which is separate from the tag checked by the in-store
        /// tutorial below.
        /// </summary>
        public virtual bool ShouldShowLandingScreenStoreTutorial()
        {
            return ShouldShowTutorial(UserTag.HasSeenStore);
        }

        public virtual bool ShouldShowStoreTutorial()
        {
            return ShouldShowTutorial(UserTag.TutorialSeenStoreOffers);
        }

        /// <summary>
        /// Unlike ShouldShowStoreTutorial, this ignores whether a tutorial offer exists or is
        /// affordable.
        /// </summary>
        public virtual bool NeedsToSeeStoreTutorial()
        {
            return NeedsToSeeTutorial(UserTag.TutorialSeenStoreOffers);
        }

        /// <summary>
        /// For example, with a tag value of 0, no purchases and a tutorial SKU costing 50, 80 gems
        /// gives true and 40 gems gives false.
        /// </summary>
        public bool ShouldShowTutorial(UserTag tutorialTag)
        {
            bool practoublesHasBeenPlayed = NeedsToSeeTutorial(tutorialTag);
            if (!practoublesHasBeenPlayed)
            {
                return false;
            }

            bool playerHasSufficientFundsToBuyTutorialSku = PlayerHasEnoughCurrency();
            return playerHasSufficientFundsToBuyTutorialSku;
        }

        private bool NeedsToSeeTutorial(UserTag tutorialFlag)
        {
            // Any positive tag value marks the tutorial as already seen.
            if (UserService.GetTagValue(tutorialFlag) > 0)
            {
                return false;
            }

            // Any earlier purchase count above zero skips the tutorial.
            bool playerHasMadePurchases = PurchaseInfoProvider.GetTotalPurchasesCount() > 0;
            return !playerHasMadePurchases;
        }

        private bool PlayerHasEnoughCurrency()
        {
            Sku sku = GetTutorialSku();
            // False when no tutorial offer is cached or its SKU is not found in the catalog.
            return sku != null && PlayerCanBuySku(sku);
        }

        private bool PlayerCanBuySku(Sku sku)
        {
            // Without a local inventory the player is treated as unable to pay.
            if (PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
                int gemBalance = inventory.GetTotalGems();
                // The cost is compared with the total gem count, and a cost equal to the balance
                // counts as affordable.
                return sku.Cost <= gemBalance;

            }
            return false;
        }

        public Sku GetTutorialSku()
        {
            StoreOffer tutorialOffer = GetTutorialOffer();
            return tutorialOffer == null ? null : GetSkuFromOffer(tutorialOffer);
        }

        private Sku GetSkuFromOffer(StoreOffer offer)
        {
            // A missing catalog yields null, which stops the tutorial from showing.
            ValidationAndParsing.Catalog catalog = CatalogHolder.GetCatalog();
            if (catalog == null)
            {
                return null;
            }

            // Combo offers must be tested first because PackStoreComboOfferData derives from
            // SingleSkuStoreOfferData; with the checks swapped, a combo would match the single-SKU
            // case and Sku2Id would be ignored.
            PackStoreComboOfferData packComboData = offer as PackStoreComboOfferData;
            if (packComboData != null)
                {
                    return GetSkuFromComboOffer(packComboData, catalog);
                }
            SingleSkuStoreOfferData packData = offer as SingleSkuStoreOfferData;
            if (packData != null)
            {
                return catalog.GetSkuFromPlatformIdentifier(packData.SkuId);
            }
            // Any other StoreOffer subclass yields no SKU here.
            return null;
        }

        private static Sku GetSkuFromComboOffer(PackStoreComboOfferData packCombo, ValidationAndParsing.Catalog catalog)
        {
            // If either SKU is missing from the catalog, the whole combo yields null.
            Sku primarySku = catalog.GetSkuFromPlatformIdentifier(packCombo.SkuId);
            if (primarySku == null)
            {
                return null;
            }
            Sku secondarySku = catalog.GetSkuFromPlatformIdentifier(packCombo.Sku2Id);
            if (secondarySku == null)
            {
                return null;
            }

            // Picks the cheaper SKU, or the primary one on a tie; for example, costs of 100 and 60
            // return the 60 SKU.
            return primarySku.Cost > secondarySku.Cost ? secondarySku : primarySku;
        }

        /// <summary>
        /// Returns the first flagged offer in dictionary enumeration order, or null when offers are
        /// not cached (for example after Invalidate) or none is flagged.
        /// </summary>
        public StoreOffer GetTutorialOffer()
        {
            StoreOffers offers = StoreOffersHolder.GetStoreOffers();
           
            if (offers != null)
            {
                foreach (IList<StoreOffer> offersByPlacement in offers.OffersByPlacement.Values)
                {
                    foreach (StoreOffer offer in offersByPlacement)
                    {
                        if (offer.IsTutorial)
                        {
                            return offer;
                        }
                    }
                }
            }

            return null;
        }
    }
}
