namespace BravoNor.Core.Data
{
    /// <summary>
    /// Crafting a card (Buy) or recycling it for sparks (Sell).
    /// </summary>
    public enum CraftTransactionType
    {
        Buy,
        Sell
    }
}
