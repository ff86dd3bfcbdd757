/*
 * Holds one SKU's price as a display-ready string that includes its currency.
 */
namespace BravoNor.Store
{
    public class StoreData
    {
        public string PriceWithCurrencyAndFormat;
    }
}
