/*
 * Holds device-only settings and counters with no methods of its own, so whatever loads and saves
 * it decides when the fields change.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Player data kept only on this device: settings, seen items and session counters. A new
    /// instance holds the values of a first launch.
    /// </summary>
    [Serializable]
    public class LocalData
    {
        /// <summary>
        /// Both volumes start at 1f, and nothing here clamps them to a range.
        /// </summary>
        public float MusicVolume = 1f;
        public float SfxVolume = 1f;
        public bool SendNotifications = true;
        public bool EnableUsageSharing = true;
        public bool IsAgeCompliant;
        public string LocalCurrency;

        /// <summary>
        /// Card ids are ints and hero ids are strings, the same key types as PlayerInventory's
        /// Cards and Heroes.
        /// </summary>
        public List<int> SeenCards = new List<int>();
        public List<string> SeenHeroes = new List<string>();
        public List<string> SeenStoreOfferBadgeKeys = new List<string>();
        public string StoreEntrySource;
        public bool ClickedOnRateUsDraperAd;
        public List<UnopenedBoosterPack> UnopenedBoosterPacks = new List<UnopenedBoosterPack>();

        /// <summary>
        /// Holds default(DateTime), which is DateTime.MinValue, until a refresh is recorded.
        /// </summary>
        public DateTime LastQuestRefresh;
        public List<string> CompletedHeroChains = new List<string>();

        /// <summary>
        /// Starts on Plants rather than the enum's zero value, Invalid.
        /// </summary>
        public FactionType PvpFaction = FactionType.Plants;
        public string LastKnownPvpMatchId;
        public int ConsecutivePvpWins;
        public int ConsecutivePvpLosses;
        public int ConsecutivePveWins;
        public int ConsecutivePveLosses;
        public int PlantWinsSinceSessionStart;
        public int ZombieWinsSinceSessionStart;

        /// <summary>
        /// These two start null, unlike the lists above, so a reader has to check them before use.
        /// </summary>
        public IdentityReconciliationHistory ProfileSelectionHistory;
        public FriendsInformationCache FriendsInformationCache;
    }
}
