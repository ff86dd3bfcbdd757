using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    /// <summary>
    /// What a player owns: copies per card id, heroes, sparks, silver, gems and packs not yet
    /// opened. The same shape holds a delta of changes not yet synced.
    /// </summary>
    public class PlayerInventory : SyncBatch
    {
        public Dictionary<int, int> Cards = new Dictionary<int, int>();
        public Dictionary<string, int> Heroes = new Dictionary<string, int>();
        public int Sparks;
        public int SilverAcquired;
        public int SilverSpent;
        public int GemsEarned;
        public int GemsPurchased;
        public List<UnopenedBoosterPack> UnopenedBoosterPacks = new List<UnopenedBoosterPack>();

        /// <summary>
        /// Milliseconds since the Unix epoch, UTC; a new inventory starts at its creation.
        /// </summary>
        public long InstallTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public int GetAvailableSilver()
        {
            return SilverAcquired - SilverSpent;
        }

        public int GetTotalGems()
        {
            return GemsEarned + GemsPurchased;
        }

        public DateTime GetInstallDateTime()
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(InstallTime).UtcDateTime;
        }
    }
}
