/*
 * Signal whose only payload is an Action passed to its listeners.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    public class HandleFulfillAllUnfulfilledPurchasesSignal : Signal<Action>
    {
    }
}
