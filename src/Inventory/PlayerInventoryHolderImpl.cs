/*
 * Keeps one PlayerInventory in memory plus a dirty flag for the save command. The same class holds
 * the full inventory and, through PlayerInventoryDeltaHolderImpl, the pending delta, so the field
 * may hold either. Nothing here reads or writes files; the setters only replace the reference or
 * flag.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class PlayerInventoryHolderImpl : PlayerInventoryHolder
    {
        private PlayerInventory LocalPlayerInventoryOrDelta;
        /// <summary>
        /// Changed only by MarkDirty; setting or clearing the inventory leaves it as it was.
        /// </summary>
        private bool IsMarkedDirty;

        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        public virtual bool HasLocalPlayerInventory()
        {
            ChannelLogger.LogDebug("INV", "[PlayerInventoryHolder] HasLocalPlayerInventory");
            return LocalPlayerInventoryOrDelta != null;
        }

        public virtual PlayerInventory GetLocalPlayerInventory()
        {
            ChannelLogger.LogDebug("INV", "[PlayerInventoryHolder] GetLocalPlayerInventory");
            // Throws a plain Exception with no message when nothing has been set, so callers that
            // may run first should check HasLocalPlayerInventory.
            if (!HasLocalPlayerInventory())
            {
                throw new Exception();
            }

            return LocalPlayerInventoryOrDelta;
        }

        /// <summary>
        /// Reads the field directly rather than through GetLocalPlayerInventory, so an inventory
        /// must already be set.
        /// </summary>
        public void DumpInventoryToDebugLog()
        {
            ChannelLogger.LogDebug("INV", "Heroes in inventory:");
            DumpItemsToLog(LocalPlayerInventoryOrDelta.Heroes);

            ChannelLogger.LogDebug("INV", "Cards in inventory:");
            DumpItemsToLog(LocalPlayerInventoryOrDelta.Cards);
        }

        private void DumpItemsToLog<T>(Dictionary<T, int> itemToCountDict)
        {
            int sum = 0;
            foreach (var pair in itemToCountDict)
            {
                ChannelLogger.LogDebug("INV", "  " + pair.Key + " : " + pair.Value);
                // Sums the raw counts: entries A:2 and B:3 log a total count of 5.
                sum += pair.Value;
            }
            ChannelLogger.LogDebug("INV", " Total count: " + sum);
        }

        public virtual void SetLocalPlayerInventory(PlayerInventory inventory)
        {
            ChannelLogger.LogDebug("INV", "[PlayerInventoryHolder] SetLocalPlayerInventory");
            LocalPlayerInventoryOrDelta = inventory;
        }

        public virtual void ClearLocalPlayerInventory()
        {
            ChannelLogger.LogDebug("INV", "[PlayerInventoryHolder] ClearLocalPlayerInventory");
            // Clearing leaves an empty inventory rather than null, so HasLocalPlayerInventory
            // stays true afterwards.
            LocalPlayerInventoryOrDelta = new PlayerInventory();
        }

        public bool IsDirty()
        {
            return IsMarkedDirty;
        }

        public void MarkDirty(bool dirty)
        {
            ChannelLogger.LogDebug("INV", "[PlayerInventoryHolder] MarkDirty");
            IsMarkedDirty = dirty;
        }
    }
}
