// Stand-in for NimbleBridge_MTXCatalogItem, one product of the platform store as the Nimble MTX SDK reports it: its SKU and its price.
using System.Globalization;

public class NimbleBridge_MTXCatalogItem
{
    private readonly string Sku;
    private readonly decimal Price;
    private readonly string Currency;

    public NimbleBridge_MTXCatalogItem(string sku, decimal price, string currency)
    {
        Sku = sku;
        Price = price;
        Currency = currency;
    }

    public string GetSku()
    {
        return Sku;
    }

    public float GetPriceDecimal()
    {
        return (float)Price;
    }

    public string GetCurrency()
    {
        return Currency;
    }

    public string GetPriceWithCurrencyAndFormat()
    {
        return Price.ToString("0.00", CultureInfo.InvariantCulture) + " " + Currency;
    }
}
