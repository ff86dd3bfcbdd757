/*
 * Tracks which version number of each asset bundle is cached, in a name-to-version map loaded from
 * a "versions" record after injection and rewritten on every commit. New entries are staged with
 * AddPendingCacheEntry and reach the map and file only in CommitCacheChanges; RevertCacheChanges
 * discards them. The hash overload of IsVersionCached and IsVersionDownloaded ask Unity's Caching
 * directly with the escaped bundle name, while the int overload of IsVersionCached consults only
 * the tracked map. All three throw until Caching.ready is true.
 */
using BravoNor.Common.AssetBundles;
using BravoNor.Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityAssetBundleCache : AssetBundleCacheInterface
{
    /// <summary>
    /// Marked Serializable, with public fields, so JsonUtility can write and read it.
    /// </summary>
    [Serializable]
    private class CacheEntry
    {
        public string Name;
        public int Version;
    }

    [Serializable]
    private class CacheEntries
    {
        /// <summary>
        /// JsonUtility can't serialize a list at top level, so the entries are wrapped in this
        /// object.
        /// </summary>
        public List<CacheEntry> Entries;
    }

    /// <summary>
    /// Committed bundle names and versions, mirrored in the "versions" record.
    /// </summary>
    private readonly Dictionary<string, int> CachedBundles = new Dictionary<string, int>();
    /// <summary>
    /// Staged entries may repeat a name; at commit the later one overwrites the earlier.
    /// </summary>
    private readonly List<CacheEntry> PendingEntries = new List<CacheEntry>();

    [Inject]
    public ChannelLogger Logger { private get; set; }

    public bool IsCachingReady
    {
        get
        {
            return Caching.ready;
        }
    }

    public int PendingEntryCount
    {
        get
        {
            return PendingEntries.Count;
        }
    }

    /// <summary>
    /// The in-memory map is cleared and an empty versions file is written before Unity's cache is
    /// wiped. Pending entries are dropped first, because their bundles are wiped too.
    /// </summary>
    public bool CleanCache()
    {
        CachedBundles.Clear();
        PendingEntries.Clear();
        CommitCacheChanges();
        // Returns Caching.CleanCache's result; the map and file are already empty even when it
        // returns false.
        return Caching.CleanCache();
    }

    public bool IsVersionCached(string bundleName, Hash128 versionHash)
    {
        if (!IsCachingReady)
        {
            throw new Exception("Calling IsVersionCached before caching is ready!");
        }

        return Caching.IsVersionCached(BravoNor.Common.AssetBundleHelper.EscapeUrl(bundleName), versionHash);
    }

    public bool IsVersionCached(string bundleName, int version)
    {
        if (!IsCachingReady)
        {
            throw new Exception("Calling IsVersionCached before caching is ready!");
        }

        int cachedVersion;
        if (CachedBundles.TryGetValue(bundleName, out cachedVersion))
        {
            // Example: with ui=3 tracked, asking for 3 gives true and 4 gives false; an untracked
            // name gives false without consulting Unity's cache.
            return version == cachedVersion;
        }

        return false;
    }

    public int? GetCachedVersion(string bundleName)
    {
        int cachedVersion;
        // Null means the bundle is not tracked, which is different from any version number.
        return CachedBundles.TryGetValue(bundleName, out cachedVersion) ? (int?)cachedVersion : null;
    }

    public bool IsVersionDownloaded(string bundleName, int version)
    {
        if (!IsCachingReady)
        {
            throw new Exception("Calling IsVersionCached before caching is ready!");
        }

        // Asks Unity's own cache with the int version, independent of the tracked map.
        return Caching.IsVersionCached(BravoNor.Common.AssetBundleHelper.EscapeUrl(bundleName), version);
    }

    public void AddPendingCacheEntry(string bundleName, int version)
    {
        Logger.LogVerbose(
            "DOWNLOADS",
            string.Format("Adding {0} with version {1} to pending entries", bundleName, version));

        PendingEntries.Add(
            new CacheEntry
            {
                Name = bundleName,
                Version = version
            });
    }

    public void CommitCacheChanges()
    {
        foreach (CacheEntry entry in PendingEntries)
        {
            Logger.LogVerbose(
                "DOWNLOADS",
                string.Format("Adding {0} with version {1} to CachedBundles", entry.Name, entry.Version));

            // The indexer overwrites, so pending [ui 3, ui 4] leaves ui=4.
            CachedBundles[entry.Name] = entry.Version;
        }

        // The whole map is rewritten each time rather than only the newly committed entries.
        List<CacheEntry> newEntryList = new List<CacheEntry>();
        foreach (KeyValuePair<string, int> cacheItem in CachedBundles)
        {
            newEntryList.Add(
                new CacheEntry
                {
                    Name = cacheItem.Key,
                    Version = cacheItem.Value
                });
        }

        CacheEntries entries = new CacheEntries
        {
            Entries = newEntryList
        };

        // write the new cache file
        AssetBundleGroupCache.Write("versions", JsonUtility.ToJson(entries));

        // Pending entries are cleared only after the file has been written.
        PendingEntries.Clear();
    }

    public void RevertCacheChanges()
    {
        Logger.LogVerbose("DOWNLOADS", "Reverting Cache changes");
        PendingEntries.Clear();
    }

    /// <summary>
    /// Runs after injection, so Logger is already set when loading logs.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        // load the cache file
        CacheEntries cacheEntries = AssetBundleGroupCache.Read<CacheEntries>("versions");

        // With no saved record the map starts empty.
        if (cacheEntries == null)
        {
            Logger.LogVerbose("DOWNLOADS", "No versions cache found");
            return;
        }

        foreach (CacheEntry entry in cacheEntries.Entries)
        {
            Logger.LogVerbose(
                "DOWNLOADS",
                string.Format("Adding {0} with version {1} already cached", entry.Name, entry.Version));

            // Add throws on a duplicate name; files written by CommitCacheChanges come from a
            // dictionary, so their names are unique.
            CachedBundles.Add(entry.Name, entry.Version);
        }
    }
}
