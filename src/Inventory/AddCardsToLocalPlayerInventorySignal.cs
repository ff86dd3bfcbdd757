using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Copies to add per card id.
    /// </summary>
    public class AddCardsToLocalPlayerInventorySignal : Signal<Dictionary<int, int>>
    {
    }
}
