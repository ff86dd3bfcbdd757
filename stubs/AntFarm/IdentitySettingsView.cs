// Stand-in for AntFarm's identity settings screen: the player's persona and the sign-ins it can link (none signed in here).
using UnityEngine.UI;

namespace AntFarm
{
    public class IdentitySettingsView : ScreenView
    {
        public Text PersonaNameText;
        public Text GoogleStatusText;

        public bool IsComingFromReturningPlayerScreen { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            OnCloseButtonClickedSignal.AddListener(CloseImmediately);
        }

        public void Show(NimbleBridge.NexusPersona persona, bool signedInToGoogle, bool isComingFromReturningPlayerScreen)
        {
            IsComingFromReturningPlayerScreen = isComingFromReturningPlayerScreen;
            PersonaNameText.text = persona == null ? string.Empty : persona.DisplayName;
            GoogleStatusText.text = signedInToGoogle ? "Google: signed in" : "Google: signed out";
        }
    }
}
