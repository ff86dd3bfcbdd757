/*
 * Signal carrying one string, dispatched with a Purchase action's argument when the action needs
 * handling.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Draper
{
    public class StartOneClickPurchaseSignal : Signal<string>
    {
    }
}
