using strange.extensions.signal.impl;

namespace BravoNor.Application
{
    /// <summary>
    /// Strange signal whose dispatch hands each listener one string argument.
    /// </summary>
    public class FatalErrorSignal : Signal<string>
    {
    }
}
