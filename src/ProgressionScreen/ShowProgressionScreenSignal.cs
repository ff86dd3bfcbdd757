using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.ProgressionScreen
{
    /// <summary>
    /// Opens the campaign maps of a faction.
    /// </summary>
    public class ShowProgressionScreenSignal : Signal<FactionType>
    {
    }
}
