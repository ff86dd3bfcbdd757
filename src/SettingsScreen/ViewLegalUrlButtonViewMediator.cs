/*
 * Mediator that opens a legal document through Unity's Application.OpenURL when its button is
 * clicked. It builds the URL from the view's document type and the injected locale provider.
 */
namespace BravoNor.SettingsScreen
{
    using strange.extensions.mediation.impl;
    using Common;
    using SelviVik.SettingsScreen;

    public class ViewLegalUrlButtonViewMediator : Mediator
    {
        [Inject] 
        public ViewLegalUrlButtonView View { get; set; }
        
        [Inject]
        public LocaleProvider LocaleProvider { get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClick);
        }

        public override void OnRemove()
        {
            View.ButtonClickedSignal.RemoveListener(HandleButtonClick);
        }

        private void HandleButtonClick()
        {
            UnityEngine.Application.OpenURL(LegalUrlBuilder.GetLegalDocUrl(View.DocType, LocaleProvider));
        }
    }
}
