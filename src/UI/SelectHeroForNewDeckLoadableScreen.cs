/*
 * Loads the new-deck hero selection screen and, when the prefab is instantiated, copies the
 * requested faction onto its view.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using UnityEngine;
using BravoNor.Common;

namespace BravoNor.UI
{
    public class SelectHeroForNewDeckLoadableScreen : PrefabListLoadableScreen
    {
        public FactionType FactionType;

        protected override void PrefabInstantiated (string prefabPath, GameObject instantiatedObject)
        {
            var deckScreen = instantiatedObject.GetComponent<SelectHeroForNewDeckScreenView>();
            deckScreen.Faction = FactionType;
        }
    }
}
