using BravoNor.Decks;
using BravoNor.DeckEditor;

namespace BravoNor.UI
{
    /// <summary>
    /// Handles one deck widget's edit button: it opens the deck editor on the deck the widget's
    /// faction plays, its most recent one.
    /// </summary>
    public class DeckWidgetViewController
    {
        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }

        [Inject]
        public ShowDeckEditorForPlayerDeckSignal ShowDeckEditorForPlayerDeckSignal { private get; set; }

        private DeckWidgetView View;

        /// <summary>
        /// Null lets go of the current widget.
        /// </summary>
        public void SetView(DeckWidgetView view)
        {
            if (View != null)
            {
                View.EditButton.onClick.RemoveListener(HandleEditClicked);
            }
            View = view;
            if (View != null)
            {
                View.EditButton.onClick.AddListener(HandleEditClicked);
            }
        }

        private void HandleEditClicked()
        {
            string deckId = RecentDeckHelper.GetRecentDeckId(View.Faction);
            if (deckId != null)
            {
                ShowDeckEditorForPlayerDeckSignal.Dispatch(deckId);
            }
        }
    }
}
