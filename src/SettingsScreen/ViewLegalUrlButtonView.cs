/*
 * Button view for one legal document. The DocType field names the document, and each press is
 * dispatched through ButtonClickedSignal.
 */
namespace BravoNor.SettingsScreen
{
    using strange.extensions.mediation.impl;
    using strange.extensions.signal.impl;
    using SelviVik.SettingsScreen;
    using UI;

    public class ViewLegalUrlButtonView : View
    {
        public LegalUrlBuilder.LegalWebDoc DocType;

        public Signal ButtonClickedSignal = new Signal();
        
        public void HandleButtonPress()
        {
            ButtonClickedSignal.Dispatch();
        }
    }
}
