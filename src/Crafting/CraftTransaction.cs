using UnityEngine;

namespace BravoNor.Crafting {
    /// <summary>
    /// Client-side preview of buying and selling copies of one card; nothing changes on the server
    /// until the broker commits GetResults.
    /// </summary>
    public class CraftTransaction {

        private readonly int CardId;
        private readonly int QuantityOwned;
        private readonly int BaseBuyPrice;
        private readonly int BaseSellPrice;

        private int OwnedDelta;
        private int SparkBalance;
        private int BuyPrice;
        private int SellPrice;

        public CraftTransaction(int cardId, int startingQuantity, int startingSparks, int buyPrice, int sellPrice)
        {
            CardId = cardId;
            QuantityOwned = startingQuantity;
            BaseBuyPrice = buyPrice;
            BaseSellPrice = sellPrice;
            OwnedDelta = 0;
            SparkBalance = startingSparks;
            UpdateBuySellPrice();
        }

        public int PostTransactionQuantityOwned()
        {
            return QuantityOwned + OwnedDelta;
        }

        private void UpdateBuySellPrice()
        {
            // The prices make an undo exactly refund the step: buy at 100, and selling it back
            // also gives 100, not the lower base sell price.
            if (OwnedDelta > 0) // We've bought a card but not committed the transaction
            {
                BuyPrice = BaseBuyPrice;
                // We can reverse the tentative-buy by selling for the full Buy price we just payed
                SellPrice = BaseBuyPrice;
            }
            else if (OwnedDelta < 0) // We've sold a card but not committed the transaction
            {
                // We can reverse the tentative-sell by buying back for the Sell price we just received
                BuyPrice = BaseSellPrice;
                SellPrice = BaseSellPrice;
            }
            else // ( OwnedDelta == 0 ) We're in a neutral state
            {
                // Back to the base rate
                BuyPrice = BaseBuyPrice;
                SellPrice = BaseSellPrice;
            }
        }

        public int GetBuyPrice()
        {
            return BuyPrice;
        }

        public bool CanBuy()
        {
            // Ownership cap is 4
            // Delta < 0 evaluates for reversing an accidental net Sell
            bool canFitCard = (PostTransactionQuantityOwned() < 4) || (OwnedDelta < 0);
            // Enough sparks to buy
            bool enoughSparks = SparkBalance >= BuyPrice;
            // Needed -> Buy is disabled
            bool isBuyable = BuyPrice > 0;

            return canFitCard && enoughSparks && isBuyable;
        }

        public void TryBuy()
        {
            if (CanBuy())
            {
                OwnedDelta++;
                SparkBalance -= BuyPrice;
                UpdateBuySellPrice();
            }
        }

        public int GetSellPrice()
        {
            return SellPrice;
        }

        public bool CanSell()
        {
            return PostTransactionQuantityOwned() > 0 && SellPrice > 0;
        }

        public void TrySell()
        {
            if (CanSell())
            {
                OwnedDelta--;
                SparkBalance += SellPrice;
                UpdateBuySellPrice();
            }
        }

        public int GetSparkBalance()
        {
            return SparkBalance;
        }

        public bool NeedsCommit()
        {
            return OwnedDelta != 0;
        }

        public void Reset()
        {
            // Each step moves OwnedDelta one toward 0 at undo prices, so the spark balance returns
            // to its start. If the undo step is not allowed, for example a buy price of 0 after a
            // sell, OwnedDelta never changes and the loop does not end.
            while (OwnedDelta != 0)
            {
                if (OwnedDelta > 0)
                {
                    TrySell();
                }
                else
                {
                    TryBuy();
                }
            }
        }

        public CraftCardDto GetResults()
        {
            return new CraftCardDto {
                cardId = CardId,
                amount = OwnedDelta
            };
        }

        public bool IsCraftable()
        {
            // A card with both prices at 0 cannot be crafted in either direction.
            return SellPrice > 0 || BuyPrice > 0;
        }

        public bool IsNetBuy()
        {
            return OwnedDelta > 0;
        }

        public bool IsNetSell()
        {
            return OwnedDelta < 0;
        }
    }
}
