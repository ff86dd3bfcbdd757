/*
 * Tracks unopened booster packs kept in two places, the locally persisted data and the local
 * player inventory, and presents them as one pool. Reads combine both sources, while additions
 * only go to the local store. Marking packs opened handles each source separately: every pack gets
 * a pack-opened signal, the list is cleared and the change is saved. Local data is persisted,
 * while the inventory is marked dirty and a server clear is requested. Each path that changes a
 * list ends by announcing that the unopened count changed.
 */
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.PackOpening;

namespace BravoNor.Purchasing
{
    public class UnopenedPacksService
    {
        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public LocalDataProvider LocalDataProvider { private get; set; }
        [Inject] public PackOpenedSignal PackOpenedSignal { private get; set; }
        [Inject] public UnopenedPackCountChangedSignal UnopenedPackCountChangedSignal { private get; set; }
        [Inject] public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }
        [Inject] public ClearAllUnopenedPacksOnServerSignal ClearAllUnopenedPacksOnServerSignal { private get; set; }

        public virtual bool HasPacksToOpen()
        {
            return LocalDataProvider.GetLocalData().UnopenedBoosterPacks.Count > 0 || PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks.Count > 0;
        }

        public virtual IList<UnopenedBoosterPack> GetPacksToOpen()
        {
            // A fresh list is returned, so callers can change it without touching either source;
            // inventory packs come before local ones.
            var packs = new List<UnopenedBoosterPack>();

            packs.AddRange(PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks);
            packs.AddRange(LocalDataProvider.GetLocalData().UnopenedBoosterPacks);

            return packs;
        }

        public virtual void AddLocalUnopenedPacks(List<UnopenedBoosterPack> unopenedPacks)
        {
            // New packs go only to the local store, which is persisted before listeners hear that
            // the count changed.
            LocalDataProvider.GetLocalData().UnopenedBoosterPacks.AddRange(unopenedPacks);
            LocalDataProvider.PersistLocalData();
            UnopenedPackCountChangedSignal.Dispatch();
        }

        public virtual void MarkAllPacksAsOpened()
        {
            MarkLocalPacksOpened();
            MarkPlayerInventoryPacksOpened();
        }

        private void MarkLocalPacksOpened()
        {
            // An empty list returns early, so no save or count signal is sent; the inventory path
            // below does the same.
            if (LocalDataProvider.GetLocalData().UnopenedBoosterPacks.Count == 0)
            {
                return;
            }

            foreach (var pack in LocalDataProvider.GetLocalData().UnopenedBoosterPacks)
            {
                PackOpenedSignal.Dispatch(pack);
            }

            // Cleared only after every pack was announced, since the loop above iterates this same
            // list.
            LocalDataProvider.GetLocalData().UnopenedBoosterPacks.Clear();
            LocalDataProvider.PersistLocalData();
            UnopenedPackCountChangedSignal.Dispatch();
        }

        private void MarkPlayerInventoryPacksOpened()
        {
            if (PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks.Count == 0)
            {
                return;
            }

            foreach (var pack in PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks)
            {
                PackOpenedSignal.Dispatch(pack);
            }

            PlayerInventoryHolder.GetLocalPlayerInventory().UnopenedBoosterPacks.Clear();
            // Besides clearing the local copy, the inventory is flagged dirty, the modification is
            // announced and a server-side clear of unopened packs is requested.
            PlayerInventoryHolder.MarkDirty(true);
            PlayerInventoryModifiedSignal.Dispatch();
            ClearAllUnopenedPacksOnServerSignal.Dispatch();
            UnopenedPackCountChangedSignal.Dispatch();
        }
    }
}
