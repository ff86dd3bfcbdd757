/*
 * Signal carrying a list of strings, dispatched to add heroes to the local player's inventory.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class AddHeroesToLocalPlayerInventorySignal : Signal<List<string>>
    {
    }
}
