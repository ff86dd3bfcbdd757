/*
 * Applies a usage-sharing choice when its button is pressed. The mediator closes the top screen
 * and saves the button's EnableSharing value. It then dispatches the analytics initialization
 * signal and enables or disables telemetry to match.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class SetUsageSharingButtonViewMediator : Mediator
    {
        [Inject]
        public SetUsageSharingButtonView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public InitializeCopernicusSignal InitializeCopernicusSignal { private get; set; }

        [Inject]
        public NimbleTelemetry NimbleTelemetry { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        private void HandleButtonClick()
        {
            // The screen is popped first, then the choice is saved and persisted before the
            // initialization signal is sent. Telemetry is set last with the same value.
            ScreenLoader.PopScreen();
            LocalDataProvider.GetLocalData().EnableUsageSharing = View.EnableSharing;
            LocalDataProvider.PersistLocalData();
            InitializeCopernicusSignal.Dispatch();
            NimbleTelemetry.SetEnabled(View.EnableSharing);
        }
    }
}
