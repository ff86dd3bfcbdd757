namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// One purchase attempt and its result, with the player's progress at the time.
    /// </summary>
    public class CopernicusEcommEvent
    {
        public int LifetimeGames;
        public int PvPElo;
        public int PvEElo;
        public string Sku;
        public string Type;
        public float DollarAmount;
        public string TransactionID;
        public string TransactionResult;
        public string WherePurchasedFrom;
        public string LastNodePlayed;
    }
}
