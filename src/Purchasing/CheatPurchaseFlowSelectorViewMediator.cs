/*
 * Wires the debug outcome picker. When an outcome is chosen, the cheat context is set up with it
 * and with the view's delay, the picker screen is popped, and the cheat purchase is started.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;

namespace BravoNor.Purchasing
{
    /// <summary>
    /// Starts the cheat purchase with the chosen outcome and closes the selector.
    /// </summary>
    public class CheatPurchaseFlowSelectorViewMediator : Mediator
    {
        [Inject]
        public CheatPurchaseFlowSelectorView View { private get; set; }
        [Inject]
        public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }
        [Inject]
        public InitiateCheatPurchaseSignal InitiateCheatPurchaseSignal { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        public override void OnRegister()
        {
            View.ResultChosenSignal.AddListener(HandleResultChosen);
        }

        public override void OnRemove()
        {
            View.ResultChosenSignal.RemoveListener(HandleResultChosen);
        }

        private void HandleResultChosen(CheatPurchaseFlowResult result)
        {
            // This runs before the purchase signal because the cheat services read the result and
            // the delay from the context only when they run.
            CheatPurchaseFlowContext.ConfigureFlow(result, View.ServiceDelayInSeconds);
            ScreenLoader.PopScreen();
            InitiateCheatPurchaseSignal.Dispatch();
        }
    }
}
