/*
 * Translates the view's key through LocalizationMapper and hands the result to the view's SetText.
 * It does this for the key already present at registration and for each key that SetKey sends
 * afterwards; the listener is added in OnRegister and taken off in OnRemove.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Utilities
{
    public class LocalizedTextSetterMediator : Mediator
    {
        [Inject]
        public LocalizedTextSetter View { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        public override void OnRegister()
        {
            View.KeySetSignal.AddListener(HandleKeySet);
            // An empty key leaves the text as authored.
            if (!string.IsNullOrEmpty(View.Key))
            {
                HandleKeySet(View.Key);
            }
        }

        public override void OnRemove()
        {
            View.KeySetSignal.RemoveListener(HandleKeySet);
        }

        private void HandleKeySet(string key)
        {
            View.SetText(LocalizationMapper.TranslateString(key));
        }
    }
}
