/*
 * Signal carrying the opened UnopenedBoosterPack to each listener.
 */
using BravoNor.Engine.Data;
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
    public class PackOpenedSignal : Signal<UnopenedBoosterPack>
    {
    }
}
