/*
 * Relays a button press as ButtonClickedSignal, which ConcedeButtonViewMediator listens to.
 */
using BravoNor.Social;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.SettingsScreen
{
    public class ConcedeButtonView : View
    {
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }
}
