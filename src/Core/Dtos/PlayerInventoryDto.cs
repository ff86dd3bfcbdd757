/*
 * The inventory as the server sends it; PlayerInventoryDtoTranslator converts it to and from the
 * client's PlayerInventory.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Core.Dtos
{
    /// <summary>
    /// The inventory as the persistence server sends it.
    /// </summary>
    public class PlayerInventoryDto
    {
        /// <summary>
        /// Maps card ids to counts; the translator copies it into the inventory's Cards.
        /// </summary>
        public Dictionary<int, int> cards = new Dictionary<int, int>();
        public Dictionary<string, int> heroes = new Dictionary<string, int>();
        public int sparks;
        public int silverAcquired;
        public int silverSpent;
        public int gemsEarned;
        public int gemsPurchased;
        public List<UnopenedBoosterPack> unopenedPacks = new List<UnopenedBoosterPack>();
        public long installTime;
    }
}
