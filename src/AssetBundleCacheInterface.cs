using UnityEngine;

/// <summary>
/// The record of which bundle versions are downloaded and which are committed as cached. New
/// entries stay pending until CommitCacheChanges.
/// </summary>
public interface AssetBundleCacheInterface
{
    bool IsCachingReady { get; }

    int PendingEntryCount { get; }

    bool CleanCache();

    bool IsVersionCached(string bundleName, Hash128 versionHash);

    bool IsVersionCached(string bundleName, int version);

    int? GetCachedVersion(string bundleName);

    bool IsVersionDownloaded(string bundleName, int version);

    void AddPendingCacheEntry(string bundleName, int version);

    void CommitCacheChanges();

    void RevertCacheChanges();
}
