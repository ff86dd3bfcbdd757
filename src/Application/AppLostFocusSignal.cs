/*
 * Signal with no payload; AppContextView stores the current time, then dispatches it when focus is
 * lost.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    public class AppLostFocusSignal : Signal
    {
    }
}
