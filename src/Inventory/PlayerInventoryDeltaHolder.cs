/*
 * Adds a sync check to the inventory holder's get, set, clear and dirty members.
 */
using BravoNor.Core.Data;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryDeltaHolder : PlayerInventoryHolder
    {
        bool NeedsSync();
    }
}
