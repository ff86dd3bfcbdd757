/*
 * Signal without payload; its listeners receive no arguments on dispatch.
 */
using strange.extensions.signal.impl;

namespace BravoNor.PackOpening
{
    public class InitializePackOpeningSceneFromPlayerInventorySignal : Signal
    {
    }
}
