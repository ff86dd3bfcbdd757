/*
 * Holds one sync status for each data type that took part in a sync.
 */
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
    public class ServerSyncResults
    {
        public readonly Dictionary<SyncDataType, SyncStatus> SyncResults = new Dictionary<SyncDataType, SyncStatus>();
    }
}
