using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Dispatching this builds the menu tree without a swipe, through the mediator's BuildMenu.
    /// </summary>
    public class ForceInitializeCheatsMenuSignal : Signal
    {
        
    }   
}
