/*
 * Static helpers that read and change card and hero count dictionaries passed in by the caller;
 * they hold no state of their own.
 */
using System.Collections.Generic;
using System;

namespace BravoNor.Inventory
{
    public class PlayerInventoryUtility
    {
        /// <summary>
        /// The same ids are used as the starting heroes in InitializeNewUserInventoryCommand.
        /// </summary>
        public const string DEFAULT_PLANT_HERO_ID = "Penelopea";
        public const string DEFAULT_ZOMBIE_HERO_ID = "CptBrainz";

        public static void AddCardToInventory(int cardGuid, Dictionary<int, int> cardsInventory, int quantity = 1)
        {
            if (!cardsInventory.ContainsKey(cardGuid))
            {
                // A missing card starts at the given quantity, and an existing one grows by it; a
                // negative quantity lowers the count.
                cardsInventory[cardGuid] = quantity;
            }
            else
            {
                cardsInventory[cardGuid] += quantity;
            }
        }

        public static void AddHeroToInventory(string heroId, Dictionary<string, int> heroesInventory)
        {
            // Hero ownership is a flag: adding a hero again leaves its count at 1.
            heroesInventory[heroId] = 1;
        }

        public static bool HasHero(string heroId, Dictionary<string, int> heroesInventory)
        {
            // Checks only the key, so an entry with any count, even 0, counts as owned.
            return heroesInventory.ContainsKey(heroId);
        }

        public static int GetCardInventoryCount(int cardGuid, Dictionary<int, int> cardsInventory)
        {
            return !cardsInventory.ContainsKey(cardGuid) ? 0 : cardsInventory[cardGuid];
        }

        public static int GetHeroInventoryCount(string heroId, Dictionary<string, int> heroesInventory)
        {
            return !heroesInventory.ContainsKey(heroId) ? 0 : heroesInventory[heroId];
        }

        public static bool HasAtLeastOfCard(int cardGuid, int desiredAmount, Dictionary<int, int> cardsInventory)
        {
            // Zero or negative amounts throw instead of returning a result.
            if (desiredAmount <= 0)
            {
                throw new InvalidOperationException("Desired amount must be positive.");
            }

            return cardsInventory.ContainsKey(cardGuid) && cardsInventory[cardGuid] >= desiredAmount;
        }
    }
}
