using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Debug screen listing the outcomes a cheat purchase can have; each outcome's button calls
    /// ChooseResult with its value.
    /// </summary>
    public class CheatPurchaseFlowSelectorView : View
    {
        public float ServiceDelayInSeconds = 1f;

        public readonly Signal<CheatPurchaseFlowResult> ResultChosenSignal = new Signal<CheatPurchaseFlowResult>();

        public void ChooseResult(int result)
        {
            ResultChosenSignal.Dispatch((CheatPurchaseFlowResult)result);
        }
    }
}
