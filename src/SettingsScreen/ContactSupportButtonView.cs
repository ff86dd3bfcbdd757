/*
 * Button view that calls TeslaManager.OpenHelp on each press directly, with no signal or mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.SettingsScreen
{
    public class ContactSupportButtonView : View
    {
        [Inject]
        public TeslaManager TeslaManager { private get; set; }
        
        public void HandleButtonPress()
        {
            TeslaManager.OpenHelp();
        }
    }
}
