/*
 * Unity button view that turns a press into a signal for its mediator. It can also show or hide
 * its whole GameObject.
 */
using BravoNor.Social;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen
{
    [RequireComponent(typeof (Button))]
    public class AccountInfoButtonView : View
    {
        internal readonly Signal OnButtonPressedSignal = new Signal();

        public void HandleButtonPress()
        {
            OnButtonPressedSignal.Dispatch();
        }

        public void SetButtonState(bool visible)
        {
            // Deactivating the GameObject hides the button along with its children.
            gameObject.SetActive(visible);
        }
    }
}
