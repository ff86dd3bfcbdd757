/*
 * Works out silver-set progress and silver-currency needs from the local inventory. Set counts
 * come from PlayerCardsInfoProvider.GetInfoForSet for the Silver set, where each card counts at
 * most four times. The pack price comes from GatsClient, with 100 as the default. Remaining cards
 * become packs at three per pack, rounded up, and packs become silver at that price.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using System.Collections.Generic;
using System;

namespace BravoNor.Inventory
{
    public class SilverCardsInfoProviderImpl : SilverCardsInfoProvider
    {
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public PlayerCardsInfoProvider PlayerCardsInfoProvider { private get; set; }
        [Inject] public GatsClientInterface GatsClient { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public const string SILVER_SET_NAME = "Silver";
        private const string SILVER_PACK_COST_GATS_KEY = "SilverPackCost";
        private const int DEFAULT_SILVER_PACK_COST = 100;
        private const int MAX_NUMBER_OF_EACH_SILVER_CARD = 4;
        /// <summary>
        /// A double, so the division in SilverRequiredForRemainingCards keeps its fraction for
        /// Math.Ceiling to round up.
        /// </summary>
        private const double CARDS_PER_PACK = 3d;
        private const int EXPECTED_SILVER_CARDS_COUNT = 100;

        public int GetSilverCardsOwnedCount()
        {
            return PlayerCardsInfoProvider.GetInfoForSet(SILVER_SET_NAME).PlayableCardsOwnedInSet;
        }

        public int GetSilverCardsRemainingCount()
        {
            PlayerCardsSetInfo silverSetInfo = PlayerCardsInfoProvider.GetInfoForSet(SILVER_SET_NAME);
            if (silverSetInfo.NumberOfDistinctCardsInSet != EXPECTED_SILVER_CARDS_COUNT)
            {
                //Normally we would crash here, but we will just log the error so that players aren't stuck behind a maintenance screen.
                //The expected behavior is that they should no longer be able to buy any silver packs
                ChannelLogger.LogError("PERSISTENCE", string.Format("There are {0} silver cards for the purposes of silver currency, expected {1}.", silverSetInfo.NumberOfDistinctCardsInSet, EXPECTED_SILVER_CARDS_COUNT));
            }
            // With 100 distinct cards the complete set is 400 copies; owning 250 playable copies
            // leaves 150.
            return silverSetInfo.TotalNumberOfCardsInCompleteSet - silverSetInfo.PlayableCardsOwnedInSet;
        }

        public int GetNumberOfPacksWeCanBuyWithCurrentSilverCurrency()
        {
            // Throws if no local inventory has been set.
            int silverAvailable = PlayerInventoryHolder.GetLocalPlayerInventory().GetAvailableSilver();
            int silverPackCost = GetSilverPackCost();
            // Integer division rounds down: 250 silver at a cost of 100 buys 2 packs.
            int numberOfPacks = silverAvailable / silverPackCost;
            return numberOfPacks;
        }

        public bool HasEnoughSilverAlready()
        {
            return GetSilverStillToAcquireAmount() < 1;
        }

        public int GetSilverStillToAcquireAmount()
        {
            int silverNeeded = SilverRequiredForRemainingCards();
            int silverInInventory = PlayerInventoryHolder.GetLocalPlayerInventory().GetAvailableSilver();
            // Never negative: holding at least what is needed gives 0, which
            // HasEnoughSilverAlready treats as enough.
            return silverNeeded > silverInInventory ? silverNeeded - silverInInventory : 0;
        }

        private int SilverRequiredForRemainingCards()
        {
            int remainingCardsCount = GetSilverCardsRemainingCount();
            // 150 remaining cards need 50 packs, and 151 need 51 because 151 / 3 is rounded up; at
            // the default cost, 50 packs need 5000 silver.
            int packsRequired = (int)Math.Ceiling(remainingCardsCount / CARDS_PER_PACK);
            int silverNeeded = packsRequired * GetSilverPackCost();
            return silverNeeded;
        }

        private int GetSilverPackCost()
        {
            // Asked for on every call, passing 100 as the default value.
            return GatsClient.GetIntegerProperty(SILVER_PACK_COST_GATS_KEY, DEFAULT_SILVER_PACK_COST);
        }

        /// <summary>
        /// Builds a new set on every call straight from CardDataProvider, not from the cached
        /// lists, but with the same IsPurchasable filter.
        /// </summary>
        public HashSet<int> GetAllSilverCardIds()
        {
            HashSet<int> cardIds = new HashSet<int>();
            List<CardData> cardsInSet = new List<CardData>();

            CardDataProvider.GetAllCardsInSet(cardsInSet, SILVER_SET_NAME);
            for (int i = 0; i < cardsInSet.Count; ++i)
            {
                if (PlayerCardsInfoProvider.IsPurchasable(cardsInSet[i]))
                {
                    cardIds.Add(cardsInSet[i].Id);
                }
            }

            return cardIds;
        }
    }
}
