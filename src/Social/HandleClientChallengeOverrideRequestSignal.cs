/*
 * Signal carrying the callback that blocks an incoming client challenge.
 */
namespace BravoNor.Social
{
    using System;
    using strange.extensions.signal.impl;

    public class HandleClientChallengeOverrideRequestSignal : Signal<Action>
    {
    }
}
