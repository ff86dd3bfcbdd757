/*
 * Fulfils a silver purchase on the device once the catalog arrives. It looks up the SKU and its
 * product, then checks the local silver balance and spends the cost. It rolls random silver cards
 * for each pack, then adds the card counts and the unopened packs locally before reporting
 * Success. Missing catalog data or an empty silver card list gives Error. Too little silver gives
 * InsufficientFunds and nothing is spent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Silver is spent on this device: the cost leaves the local inventory, and each pack the
    /// product holds gets three silver cards, added to the inventory at once and kept as a local
    /// unopened pack to show. The next inventory sync sends it all to the server.
    /// </summary>
    public class ClientPurchaseWithSilverFulfillmentService : PurchaseWithSilverFulfillmentService
    {
        private const int CARDS_PER_PACK = 3;

        /// <summary>
        /// One Random is kept per service instance, so each roll continues the same sequence.
        /// </summary>
        private readonly Random Random = new Random();

        [Inject]
        public CatalogService CatalogService { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject]
        public SilverCardsInfoProvider SilverCardsInfoProvider { private get; set; }
        [Inject]
        public SpendSilverInLocalPlayerInventorySignal SpendSilverInLocalPlayerInventorySignal { private get; set; }
        [Inject]
        public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal { private get; set; }
        [Inject]
        public UnopenedPacksService UnopenedPacksService { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        public void RequestPurchaseWithSilverFulfillment(CommitPurchaseWithSilverRequest request, Action<PurchaseFulfillmentServiceResults> onCompletion)
        {
            CatalogService.GetCatalog((success, catalog) =>
            {
                // A failed catalog fetch, an unknown SKU id, or a SKU whose product is missing all
                // leave product null and end in Error.
                Sku sku = success ? catalog.GetSku(request.SkuId) : null;
                Product product = sku == null ? null : catalog.GetProduct(sku.ProductId);
                List<int> silverCardIds = SilverCardsInfoProvider.GetAllSilverCardIds().ToList();
                if (product == null || silverCardIds.Count == 0)
                {
                    Logger.LogError(LogChannels.MTX, "[ClientPurchaseWithSilverFulfillmentService] Nothing to grant for " + request.SkuId);
                    onCompletion(PurchaseFulfillmentServiceResults.Error);
                    return;
                }
                // sku cannot be null here, because a null sku makes product null and returns
                // above.
                if (PlayerInventoryHolder.GetLocalPlayerInventory().GetAvailableSilver() < sku.Cost)
                {
                    onCompletion(PurchaseFulfillmentServiceResults.InsufficientFunds);
                    return;
                }
                SpendSilverInLocalPlayerInventorySignal.Dispatch(sku.Cost);
                var packs = new List<UnopenedBoosterPack>();
                var cards = new Dictionary<int, int>();
                foreach (string packType in product.Packs)
                {
                    var pack = new UnopenedBoosterPack { PackTypeId = packType };
                    for (int i = 0; i < CARDS_PER_PACK; i++)
                    {
                        // Cards are drawn with replacement, so one pack can hold the same card
                        // more than once.
                        int cardId = silverCardIds[Random.Next(silverCardIds.Count)];
                        pack.Contents.Add(new BoosterPackContents { Id = cardId.ToString() });
                        // Counts copies per card id. For example, packs rolling 12, 12, 5 and 5,
                        // 7, 12 give 12 three times, 5 twice and 7 once.
                        cards[cardId] = (cards.ContainsKey(cardId) ? cards[cardId] : 0) + 1;
                    }
                    packs.Add(pack);
                }
                // The cards enter the inventory now; the packs are kept only so they can be shown
                // as unopened.
                AddCardsToLocalPlayerInventorySignal.Dispatch(cards);
                UnopenedPacksService.AddLocalUnopenedPacks(packs);
                onCompletion(PurchaseFulfillmentServiceResults.Success);
            });
        }
    }
}
