/*
 * Strange signal with no payload; listeners receive no arguments when it is dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    public class ContextAddedSignal : Signal
    {
    }
}
