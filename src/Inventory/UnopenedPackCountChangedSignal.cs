/*
 * A payload-free signal that InventoryBinder binds as a shared cross-context singleton.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class UnopenedPackCountChangedSignal : Signal
    {
    }
}
