using BravoNor.Engine;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.DeckEditor.Selector
{
    /// <summary>
    /// The list of a faction's decks to pick from: copies of the item container template go into
    /// the grid, and the chosen deck id goes out through DeckSelectedSignal.
    /// </summary>
    public class DeckSelectorContentView : View
    {
        public FactionType FactionType;
        public GameObject DeckWidgetItemContainer;
        public ScrollRect GridScrollRect;
        public HeroesButton CloseButton;

        public readonly Signal<string> DeckSelectedSignal = new Signal<string>();
    }
}
