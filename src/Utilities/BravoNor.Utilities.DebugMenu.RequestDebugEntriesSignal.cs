using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Dispatched when the menu tree is rebuilt, to ask for entries.
    /// </summary>
    public class RequestDebugEntriesSignal : Signal
    {
        
    }   
}
