/*
 * Signal without payload; listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class InitiateCheatPurchaseSignal : Signal
    {
    }
}
