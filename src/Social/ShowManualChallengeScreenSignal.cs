/*
 * Signal with no payload; its listeners get no arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ShowManualChallengeScreenSignal : Signal
    {
    }
}
