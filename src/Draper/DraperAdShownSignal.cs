/*
 * Parameterless signal that DraperServiceHolder dispatches each time its Show is called.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
    public class DraperAdShownSignal : Signal
    {
    }
}
