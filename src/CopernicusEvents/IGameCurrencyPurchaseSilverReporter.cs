/*
 * Reports a purchase by SKU name together with the int amount of silver spent.
 */
namespace BravoNor.CopernicusEvents
{
	public interface IGameCurrencyPurchaseSilverReporter
	{
		void ReportSilverPurchase(string skuName, int silverAmountSpent);
	}
}
