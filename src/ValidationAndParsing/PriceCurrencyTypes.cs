namespace ValidationAndParsing
{
    /// <summary>
    /// What a SKU is paid with: real money through the platform store, or the game's gems or
    /// silver.
    /// </summary>
    public enum PriceCurrencyTypes
    {
        CASH,
        GEMS,
        SILVER
    }
}
