/*
 * A parameterless signal; TapScreenDismisser listens to it to close its message.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class ScreenTappedSignal : Signal
    {
    }
}
