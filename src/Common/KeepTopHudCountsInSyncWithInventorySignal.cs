/*
 * Carries whether top HUD counters should follow inventory changes.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class KeepTopHudCountsInSyncWithInventorySignal : Signal<bool>
    {
    }
}
