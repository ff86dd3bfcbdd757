using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// A signed change of copies per card id that the server has already applied.
    /// </summary>
    public class AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal : Signal<Dictionary<int, int>>
    {
    }
}
