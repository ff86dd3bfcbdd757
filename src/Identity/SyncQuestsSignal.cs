using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    /// <summary>
    /// Asks for a sync of the available quests; the handling command reports through the request's OnCompletion.
    /// </summary>
    public class SyncQuestsSignal : Signal<SyncRequest>
    {
    }
}
