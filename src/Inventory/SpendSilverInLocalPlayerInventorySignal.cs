/*
 * Carries the silver amount that SpendSilverInLocalPlayerInventoryCommand receives as
 * AmountToSpend.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class SpendSilverInLocalPlayerInventorySignal : Signal<int>
    {
    }
}
