/*
 * Converts inventory data between the server format and the client format, in both directions.
 * FromDto copies the scalar currencies and install time field by field. Each collection is copied
 * into a new instance, so the dto and the inventory never share a dictionary or list.
 */
using System.Collections.Generic;
using BravoNor.Core.Dtos;
using BravoNor.Engine.Data;

namespace BravoNor.Core.Data
{
    /// <summary>
    /// Turns the server's inventory into the client's and back; missing lists come through empty.
    /// </summary>
    public class PlayerInventoryDtoTranslator
    {
        public PlayerInventory FromDto(PlayerInventoryDto dto)
        {
            var inventory = new PlayerInventory
            {
                Sparks = dto.sparks,
                SilverAcquired = dto.silverAcquired,
                SilverSpent = dto.silverSpent,
                GemsEarned = dto.gemsEarned,
                GemsPurchased = dto.gemsPurchased,
                InstallTime = dto.installTime
            };
            // When the dto has no cards dictionary, Cards keeps whatever value the new
            // PlayerInventory started with.
            if (dto.cards != null)
            {
                // This is a copy, so later changes to the inventory's cards leave the dto's
                // dictionary untouched.
                inventory.Cards = new Dictionary<int, int>(dto.cards);
            }
            if (dto.heroes != null)
            {
                inventory.Heroes = new Dictionary<string, int>(dto.heroes);
            }
            if (dto.unopenedPacks != null)
            {
                // Packs are appended to the list the new inventory already holds rather than
                // replacing it.
                inventory.UnopenedBoosterPacks.AddRange(dto.unopenedPacks);
            }
            return inventory;
        }

        public PlayerInventoryDto ToDto(PlayerInventory inventory)
        {
            // ToDto builds fresh collections from the inventory's, so changing the returned dto
            // cannot alter the inventory.
            return new PlayerInventoryDto
            {
                cards = new Dictionary<int, int>(inventory.Cards),
                heroes = new Dictionary<string, int>(inventory.Heroes),
                sparks = inventory.Sparks,
                silverAcquired = inventory.SilverAcquired,
                silverSpent = inventory.SilverSpent,
                gemsEarned = inventory.GemsEarned,
                gemsPurchased = inventory.GemsPurchased,
                unopenedPacks = new List<UnopenedBoosterPack>(inventory.UnopenedBoosterPacks),
                installTime = inventory.InstallTime
            };
        }
    }
}
