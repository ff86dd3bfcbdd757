/*
 * Dispatching runs the quest inventory check and then the dirty-only save.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class PlayerInventoryModifiedSignal : Signal
    {
    }
}
