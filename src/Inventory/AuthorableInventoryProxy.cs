/*
 * Injectable PlayerInventoryHolder that forwards every call to the AuthorableInventoryHolder
 * currently stored in Holder. Holder is set in that component's Start and cleared in its
 * OnDestroy, and any call made while it is null throws NullReferenceException.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Inventory
{
    public class AuthorableInventoryProxy : PlayerInventoryHolder
    {
        public AuthorableInventoryHolder Holder;

        public bool HasLocalPlayerInventory()
        {
            return Holder.HasLocalPlayerInventory();
        }

        public BravoNor.Engine.Data.PlayerInventory GetLocalPlayerInventory()
        {
            return Holder.GetLocalPlayerInventory();
        }

        public void SetLocalPlayerInventory(BravoNor.Engine.Data.PlayerInventory inventory)
        {
            Holder.SetLocalPlayerInventory(inventory);
        }

        public void ClearLocalPlayerInventory()
        {
            Holder.ClearLocalPlayerInventory();
        }

        public bool IsDirty()
        {
            return Holder.IsDirty();
        }

        public void MarkDirty(bool dirty)
        {
            Holder.MarkDirty(dirty);
        }
    }
}
