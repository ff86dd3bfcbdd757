/*
 * Signal that carries the faction whose hero selection screen should open.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class ShowSelectHeroForNewDeckScreenSignal : Signal<FactionType> { }
}
