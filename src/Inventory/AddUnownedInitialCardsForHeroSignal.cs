using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Carries the hero id and a callback that receives the copies added per card id.
    /// </summary>
    public class AddUnownedInitialCardsForHeroSignal : Signal<string, Action<Dictionary<int, int>>>
    {
    }
}
