/*
 * Turns a completed silver purchase into a game currency metrics event and dispatches it on the
 * injected signal. The balance recorded is whatever the local player's inventory reports when the
 * method runs, so calling before the inventory update would record the pre-purchase balance.
 */
using BravoNor.Inventory;

namespace BravoNor.CopernicusEvents
{
    public class GameCurrencyPurchaseSilverReporter : IGameCurrencyPurchaseSilverReporter
    {
        private readonly SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal;
        private readonly PlayerInventoryHolder PlayerInventoryHolder;

        public GameCurrencyPurchaseSilverReporter(
            SendCopernicusGameCurrencyEventSignal gameCurrencyEventSignal,
            PlayerInventoryHolder playerInventoryHolder)
        {
            SendCopernicusGameCurrencyEventSignal = gameCurrencyEventSignal;
            PlayerInventoryHolder = playerInventoryHolder;
        }

        /// <summary>
        /// Reports a Silver Purchase event to Copernicus.
        /// To be called after the inventory balance has been updated post-purchase.
        /// </summary>
        public void ReportSilverPurchase(string skuName, int silverAmountSpent)
        {
            int currentSilverBalance = PlayerInventoryHolder.GetLocalPlayerInventory().GetAvailableSilver();

            // Example: spending 500 silver on a sku gives Amount -500, SubType set to that sku
            // name, and CurrentBalanceAfterEvent set to the balance just read.
            CopernicusGameCurrencyEvent gameCurrencyEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Purchase,
                Type = CopernicusGameCurrencyType.Silver,
                SubType = skuName,
                Amount = -silverAmountSpent, // make negative because it's a currency sink
                CurrentBalanceAfterEvent = currentSilverBalance,
            };

            SendCopernicusGameCurrencyEventSignal.Dispatch(gameCurrencyEvent);
        }
    }
}
