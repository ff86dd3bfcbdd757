/*
 * Parameterless Strange signal with no members of its own.
 */
using strange.extensions.signal.impl;

namespace BravoNor.CollectionScreen
{
    public class ShowCollectionScreenSignal : Signal
    {
    }
}
