namespace BravoNor.Draper
{
    /// <summary>
    /// The ad-targeting attributes that always carry the same name (per-hero, per-card, per-class,
    /// per-purchase and per-promo attributes are named from their data).
    /// </summary>
    public static class DraperAttributeNames
    {
        public static readonly string[] AllAttributeNames =
        {
            "AgeVerified", "AssetVersion", "uuid", "ClientTest", "ClientVersion", "DaysSinceInstall",
            "PrimarySide", "TotGems", "TotPlantPvEWins", "TotZombiePvEWins", "ConsecutivePVEWins",
            "ConsecutivePVPWins", "ConsecutivePVELoss", "ConsecutivePVPLoss", "SessionWinsP", "SessionWinsZ",
            "gamesPlayed", "SilverCardsOwned", "Silver", "TotQuestComplete", "DaysSinceLastQuest", "AbTests",
            "Rated", "DaysSincePvP", "Currency", "QuestLinearProgression", "QuestsActive", "TimeSinceAd",
            "DaysSinceLastSession", "TotHeroesOwned", "LstPrchDays", "TotSpent", "HighPlantNode",
            "HighZombieNode", "LastHero", "TotPvEWins", "PvPPlayer", "TotPvPPlayed", "TotPvPCasual"
        };
    }
}
