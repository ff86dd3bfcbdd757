/*
 * Unity view for the collection screen. It forwards search-box edits and back-button clicks as
 * signals and lets its mediator write the statistics text. The card panel is exposed for the
 * mediator to fill.
 */
using BravoNor.DeckEditor;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.CollectionScreen
{
    /// <summary>
    /// The player's collection: owned and missing cards, a search box and the collection
    /// statistics.
    /// </summary>
    public class CollectionScreenView : View
    {
        public CardScreenPanelManager CardPanel;
        public InputField SearchField;
        public TextMeshProUGUI StatisticsLabel;
        public Button BackButton;

        public readonly Signal<string> SearchChangedSignal = new Signal<string>();
        public readonly Signal BackSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            // Fires on each change of the field's text and passes the whole text, so listeners
            // re-filter on every keystroke.
            SearchField.onValueChanged.AddListener(SearchChangedSignal.Dispatch);
            BackButton.onClick.AddListener(BackSignal.Dispatch);
        }

        public void SetStatistics(string statistics)
        {
            StatisticsLabel.text = statistics;
        }
    }
}
