/*
 * Signal that carries the data for the superpower stack screen.
 */
using BravoNor.Common;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class ShowSuperpowerStackScreenSignal : Signal<SuperpowerStackViewData> { }
}
