using strange.extensions.signal.impl;

namespace BravoNor.LocalDataStore
{
    /// <summary>
    /// Asks for the data kept only on this device to go back to that of a first launch.
    /// </summary>
    public class ClearLocalDataSignal : Signal
    {
    }
}
