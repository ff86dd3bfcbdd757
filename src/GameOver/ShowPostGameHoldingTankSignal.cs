/*
 * Its single Action argument matches the type of the holding tank command's injected
 * OnShownAction.
 */
using System;
using BravoNor.Application;
using BravoNor.UI;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.Social;

namespace BravoNor.GameOver
{
    public class ShowPostGameHoldingTankSignal : Signal<Action>
    {
    }
}
