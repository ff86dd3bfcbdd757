/*
 * Both calls report through callbacks; SyncInventory sends a delta and gets back a success flag
 * with an inventory.
 */
using System;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryService
    {
        void MarkPacksOpened(Action<bool> onCompletion);

        void SyncInventory(PlayerInventory delta, Action<bool, PlayerInventory> onCompletion);
    }
}
