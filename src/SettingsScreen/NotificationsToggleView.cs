/*
 * Forwards toggle changes as a bool signal and lets a mediator set the toggle's shown state.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen {
    public class NotificationsToggleView : View
    {
        public Signal<bool> ToggleChangedSignal = new Signal<bool>();

        public void HandleToggleChanged(bool value)
        {
            ToggleChangedSignal.Dispatch(value);
        }
    
        public void SetToggleValue(bool newValue)
        {
            GetComponent<Toggle>().isOn = newValue;
        }
    }
}
