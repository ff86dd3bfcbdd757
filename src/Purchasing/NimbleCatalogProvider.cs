/*
 * Fetches a NimbleBridge catalog asynchronously with a success flag; Initialize takes the time
 * between refreshes as a float.
 */
using NimbleBridge;
using System;

namespace BravoNor.Purchasing
{
    public interface NimbleCatalogProvider
    {
        void Initialize(float timeBetweenRefreshes);
        void GetNimbleCatalog(Action<bool, NimbleBridge_MTXCatalogItem[]> onCompletion);
        void RefreshCatalog();
        void DebugLogCatalog();
    }
}
