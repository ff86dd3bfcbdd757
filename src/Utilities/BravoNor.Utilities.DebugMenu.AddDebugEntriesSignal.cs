using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Carries entries keyed by '/'-separated menu path, for the mediator to place in its tree.
    /// </summary>
    public class AddDebugEntriesSignal : Signal<List<KeyValuePair<string, DebugEntryNode>>>
    {
        
    }   
}
