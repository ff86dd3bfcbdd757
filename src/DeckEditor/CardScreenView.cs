using strange.extensions.mediation.impl;

namespace BravoNor.DeckEditor
{
    /// <summary>
    /// A screen of cards grouped by location, driven by its CardScreenController.
    /// </summary>
    public class CardScreenView : View
    {
        public CardScreenPanelManager CardScreenPanelManager;
        public CardFilterView CardFilterView;

        public void HideCardFilterButton()
        {
            if (CardFilterView != null)
            {
                CardFilterView.HideCardFilterButton();
            }
        }
    }
}
