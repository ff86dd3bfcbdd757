/*
 * Requests store data for platform SKU IDs and reports a bool and a per-SKU dictionary through a
 * callback.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Store
{
    public interface PlatformStoreService
    {
        void StoreDataForSkus(IEnumerable<string> platformSkuIds, Action<bool, IDictionary<string, StoreData>> onCompletion);
    }
}
