/*
 * Button view whose EnableSharing field holds the sharing choice this particular button applies
 * when pressed.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.SettingsScreen
{
    public class SetUsageSharingButtonView : View
    {
        public bool EnableSharing;
        public Signal ButtonClickedSignal = new Signal();

        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }
}
