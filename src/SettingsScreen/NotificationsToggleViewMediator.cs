/*
 * Binds the notifications toggle to saved local data. On register the toggle shows the stored
 * SendNotifications value. Each change is written back.
 */
using BravoNor.LocalDataStore;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class NotificationsToggleViewMediator : Mediator
    {
        [Inject]
        public NotificationsToggleView View { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        public override void OnRegister()
        {
            View.ToggleChangedSignal.AddListener(ChangeNotifcationsSetting);
            View.SetToggleValue(LocalDataProvider.GetLocalData().SendNotifications);
        }

        public override void OnRemove()
        {
            View.ToggleChangedSignal.RemoveListener(ChangeNotifcationsSetting);
        }

        private void ChangeNotifcationsSetting(bool value)
        {
            // Every toggle change updates SendNotifications and persists local data at once.
            LocalDataProvider.GetLocalData().SendNotifications = value;
            LocalDataProvider.PersistLocalData();
        }
    }
}
