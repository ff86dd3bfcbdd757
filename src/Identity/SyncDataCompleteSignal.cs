/*
 * Dispatched by the sync coordinator with the results of each finished sync.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    public class SyncDataCompleteSignal : Signal<ServerSyncResults>
    {
    }
}
