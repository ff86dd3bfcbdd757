/*
 * Wires the account info button to the social service. The press listener is added on register and
 * removed on remove. Each press opens the identity settings screen, passing false.
 */
using BravoNor.Social;
using strange.extensions.mediation.impl;

namespace BravoNor.SettingsScreen
{
    public class AccountInfoButtonMediator : Mediator
    {
        [Inject]
        public AccountInfoButtonView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        public override void OnRegister()
        {
            View.OnButtonPressedSignal.AddListener(OnButtonPressCallback);
        }

        public override void OnRemove()
        {
            View.OnButtonPressedSignal.RemoveListener(OnButtonPressCallback);
        }

        public void OnButtonPressCallback()
        {
            SocialService.ShowIdentitySettingsScreen(false);
        }
    }
}
