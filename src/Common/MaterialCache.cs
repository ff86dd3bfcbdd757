/*
 * Reference-counted store of material copies keyed by an integer hash. The first GetMaterial for a
 * hash copies the given material with a count of one. Later calls with that hash return the same
 * copy and raise the count, ignoring the material they pass. RemoveReference lowers the count and
 * destroys the copy once it reaches zero, while Release destroys every copy whatever its count and
 * empties the map.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Common {

    public class MaterialCache {
        private readonly IDictionary<int, CacheEntry> MaterialCacheMap = new Dictionary<int, CacheEntry>();

        public Material GetMaterial(int hashCode, [NotNull] Material defaultMaterial) {
            // On a hit the passed material is not examined, so any caller whose hash matches gets
            // the existing copy.
            if (MaterialCacheMap.ContainsKey(hashCode)) {
                CacheEntry newEntry = MaterialCacheMap[hashCode];
                newEntry.IncrementRefCount();
                return newEntry.Material;
            } else {
                CacheEntry newEntry = new CacheEntry(defaultMaterial);
                MaterialCacheMap.Add(hashCode, newEntry);

                return newEntry.Material;
            }
        }

        public void Release() {
            foreach (CacheEntry entry in MaterialCacheMap.Values)
                DeleteEntry(entry);
            MaterialCacheMap.Clear();
        }

        public void RemoveReference(int hashCode) {
            // Unknown hashes are ignored, so a second removal after the entry is gone has no
            // effect.
            if (!MaterialCacheMap.ContainsKey(hashCode)) return;

            CacheEntry entry = MaterialCacheMap[hashCode];
            entry.DecrementRefCount();

            if (entry.HasReferences()) return;
            MaterialCacheMap.Remove(hashCode);

            DeleteEntry(entry);
        }

        private void DeleteEntry(CacheEntry entry) {
            if (entry == null) return;

            entry.Release();
        }

        private sealed class CacheEntry {

            public Material Material;
            public int RefCount;

            public CacheEntry([NotNull] Material sourceMaterial) {
                RefCount = 1;

                // DontSave keeps the runtime copy out of saved scenes and assets.
                Material = new Material(sourceMaterial) {
                    name = sourceMaterial.name,
                    hideFlags = HideFlags.DontSave
                };

                Material.CopyPropertiesFromMaterial(sourceMaterial);
            }

            public string MaterialName {
                get {
                    return Material.name;
                }
            }

            public void IncrementRefCount() {
                RefCount++;
            }

            public void DecrementRefCount() {
                RefCount--;
            }

            public bool HasReferences() {
                return RefCount > 0;
            }

            public void Release() {
                // This guard and the null assignment below make a second Release do nothing.
                if (Material == null)
                    return;

                Object.Destroy(Material);
                Material = null;
            }
        }
    }
}
