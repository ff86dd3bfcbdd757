using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Thin holder for PlayerInventory that can be
    /// authored in the editor.
    /// </summary>
    public class AuthorableInventoryHolder : View
    {
        private BravoNor.Engine.Data.PlayerInventory Inventory;
        [System.Serializable] public struct CardEntry
        {
            public int CardId;
            public int NumberOwned;
        }

        public int SparkBalance;
        public List<CardEntry> CardInventory;

        [Inject]
        public AuthorableInventoryProxy Filler
        {
            private get;
            set;
        }

        public bool HasLocalPlayerInventory()
        {
            return true;
        }

        public BravoNor.Engine.Data.PlayerInventory GetLocalPlayerInventory()
        {
            // Returns null until Start has built the inventory.
            return Inventory;
        }

        public void SetLocalPlayerInventory(BravoNor.Engine.Data.PlayerInventory inventory)
        {
            Debug.LogWarning("SetLocalPlayerInventory called, and being ignored!");
        }

        public void ClearLocalPlayerInventory()
        {
            Debug.LogWarning("ClearLocalPlayerInventory called, and being ignored!");
        }

        public bool IsDirty()
        {
            return false;
        }

        public void MarkDirty(bool dirty)
        {
            Debug.LogWarning("MarkDirty called, and being ignored!");
        }

        protected override void Start()
        {
            Filler.Holder = this;
            UpdateInventoryFromInspectorValues();
        }

        protected override void OnDestroy()
        {
            Filler.Holder = null;
        }

        /// <summary>
        /// The context menu entry rebuilds from edited inspector values; each call replaces the
        /// whole object, so inventories handed out earlier keep the old data.
        /// </summary>
        [ContextMenu("Update Inventory From Inspector Values")]
        private void UpdateInventoryFromInspectorValues()
        {
            Inventory = new BravoNor.Engine.Data.PlayerInventory();
            Inventory.Sparks = SparkBalance;

            // Entries are applied in list order, so a repeated CardId ends with the last entry's
            // count; a null CardInventory throws here.
            foreach (CardEntry entry in CardInventory)
            {
                Inventory.Cards[entry.CardId] = entry.NumberOwned;
            }
        }
    }
}
