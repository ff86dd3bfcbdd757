/*
 * Holds the local player inventory through has, get, set and clear calls, plus a dirty flag
 * written by MarkDirty and read by IsDirty.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryHolder
    {
        bool HasLocalPlayerInventory();
        
        PlayerInventory GetLocalPlayerInventory();

        void SetLocalPlayerInventory(PlayerInventory inventory);

        void ClearLocalPlayerInventory();

        bool IsDirty();

        void MarkDirty(bool dirty);
    }
}
