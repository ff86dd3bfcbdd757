using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Dispatching this makes the mediator rebuild the menu tree and redraw it.
    /// </summary>
    public class DebugEntryHasChangedSignal : Signal
    {
        
    }   
}
