/*
 * Builds one deck widget per call. It loads a config asset and the widget prefab by resource path,
 * copies the prefab under the given parent and finds the DeckWidgetView among the copy's children.
 * It then gives that view the config and the faction. Both resources are loaded again on every
 * call.
 */
using AntFarm;
using BravoNor.DeckEditor.Selector;
using BravoNor.Engine;
using BravoNor.UI;
using System;
using UnityEngine;

namespace BravoNor.Social
{
    public class HeroesAntFarmDeckWidgetFactory
    {
        [Inject]
        public IResourceLoader ResourceLoader { get; set; }

        public DeckWidgetView CreateDeckWidget(FactionType faction, GameObject parent)
        {
            DeckWidgetConfig config = GetDeckWidgetConfig();
            GameObject widgetPrefab = GetDeckWidgetPrefab();

            GameObject deckWidget = ResourceLoader.InstantiatePrefab(widgetPrefab);
            // Passing false keeps the prefab's local position, rotation and scale relative to the
            // new parent.
            deckWidget.transform.SetParent(parent.transform, false);

            DeckWidgetView deckWidgetView = deckWidget.GetComponentInChildren<DeckWidgetView>();
            deckWidgetView.Config = config;
            deckWidgetView.SetFaction(faction);

            return deckWidgetView;
        }
        
        private DeckWidgetConfig GetDeckWidgetConfig()
        {
            UnityEngine.Object obj = ResourceLoader.LoadResource("Prefabs/UI/DeckWidgetConfig");
            return (DeckWidgetConfig)(object)obj;
        }

        private GameObject GetDeckWidgetPrefab()
        {
            UnityEngine.Object obj = ResourceLoader.LoadResource("Prefabs/UI/DeckWidget");
            return (GameObject)obj;
        }
    }
}
