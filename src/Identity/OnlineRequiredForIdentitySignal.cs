/*
 * A payload-free signal type, injected and bound by its type alone.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
    public class OnlineRequiredForIdentitySignal : Signal
    {
    }
}
