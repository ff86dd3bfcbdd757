using BravoNor.Engine;
using BravoNor.Game;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Creates a deck widget of a faction under a parent, with the shared widget configuration.
    /// </summary>
    public class DeckWidgetFactory
    {
        public const string DECK_WIDGET_PATH = "Prefabs/UI/DeckWidget";
        public const string DECK_WIDGET_CONFIG_PATH = "Prefabs/UI/DeckWidgetConfig";

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        /// <summary>
        /// A widget of the faction chosen for play.
        /// </summary>
        public DeckWidgetView CreateDeckWidgetWithSelectedFaction(GameObject parent)
        {
            return CreateDeckWidget(GameConfig.PlayerSelectionData.Faction, parent);
        }

        public DeckWidgetView CreateDeckWidget(FactionType faction, GameObject parent)
        {
            DeckWidgetView deckWidgetView = ResourceInstantiator.InstantiatePrefab<DeckWidgetView>(DECK_WIDGET_PATH, parent);
            deckWidgetView.Config = ResourceInstantiator.LoadResource<DeckWidgetConfig>(DECK_WIDGET_CONFIG_PATH);
            deckWidgetView.SetFaction(faction);
            return deckWidgetView;
        }
    }
}
