/*
 * Connects the feature-unlock toast view to the rest of the app. On register it localizes the
 * title in place and starts listening for the continue button. On remove it stops listening. A
 * press raises FeatureUnlockToastScreenDismissedSignal.
 */
using BravoNor.Inventory;
using BravoNor.Utilities;
using strange.extensions.mediation.impl;

namespace BravoNor.Quests
{
    public class FeatureUnlockToastScreenMediator : Mediator
    {
        [Inject]
        public FeatureUnlockToastScreenView View { private get; set; }

        [Inject]
        public FeatureUnlockToastScreenDismissedSignal FeatureUnlockToastScreenDismissedSignal { private get; set; }
        
        [Inject]
        public BravoNor.Utilities.LocalizationMapper LocalizationMapper { private get; set; }
        
        public override void OnRegister()
        {
            base.OnRegister();
            // The title's current text is used as the localization key and is overwritten with its
            // translation.
            View.TitleText.text = LocalizationMapper.TranslateString(View.TitleText.text);
            View.OnContinueButtonClickedSignal.AddListener(HandleButtonPressed);
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Removing the listener stops a removed mediator from reacting to later clicks.
            View.OnContinueButtonClickedSignal.RemoveListener(HandleButtonPressed);
        }

        public void HandleButtonPressed()
        {
            FeatureUnlockToastScreenDismissedSignal.Dispatch();
        }
    }
}
