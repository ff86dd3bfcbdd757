namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// One currency change: a negative amount is a sink. The gem balances are only set for gem
    /// changes.
    /// </summary>
    public class CopernicusGameCurrencyEvent
    {
        public CopernicusGameCurrencySource Source;
        public CopernicusGameCurrencyType Type;
        public string SubType;
        public int Amount;
        public int CurrentBalanceAfterEvent;
        public int? TotalGrindGemsBalanceAfterEvent;
        public int? TotalPurchasedGemsBalanceAfterEvent;
    }
}
