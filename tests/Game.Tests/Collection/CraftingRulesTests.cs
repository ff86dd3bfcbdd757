using BravoNor.Crafting;
using Xunit;

namespace Game.Tests.Collection
{
    public class CraftingRulesTests
    {
        [Fact]
        public void UndoingATentativeCraftRefundsItsPriceAndTheCommitSendsTheNetChange()
        {
            // Owns 3 copies, 120 sparks; crafts for 50, recycles for 5.
            var transaction = new CraftTransaction(10, 3, 120, 50, 5);

            transaction.TryBuy();
            Assert.Equal((4, 70), (transaction.PostTransactionQuantityOwned(), transaction.GetSparkBalance()));
            Assert.False(transaction.CanBuy());                 // four copies is the cap
            Assert.Equal(50, transaction.GetSellPrice());       // selling the bought copy back refunds the buy price

            transaction.TrySell();
            transaction.TrySell();
            Assert.Equal((2, 125), (transaction.PostTransactionQuantityOwned(), transaction.GetSparkBalance()));
            Assert.Equal(5, transaction.GetBuyPrice());         // buying a recycled copy back costs what it gave
            Assert.Equal(-1, transaction.GetResults().amount);

            transaction.Reset();
            Assert.Equal((3, 120, 0), (transaction.PostTransactionQuantityOwned(), transaction.GetSparkBalance(), transaction.GetResults().amount));
        }

        [Fact]
        public void ACardIsNotCraftedWithoutEnoughSparksNorRecycledWithoutACopy()
        {
            var poor = new CraftTransaction(5, 0, 249, 250, 250);

            Assert.False(poor.CanBuy());
            Assert.False(poor.CanSell());
            poor.TryBuy();
            poor.TrySell();
            Assert.False(poor.NeedsCommit());
        }
    }
}
