/*
 * Signal carrying an int amount of silver to add to the local player's inventory.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class AddSilverToLocalPlayerInventorySignal : Signal<int>
    {
    }
}
