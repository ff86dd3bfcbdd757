/*
 * The view for choosing a hero for a new deck, which holds the hero panel and faction and raises a
 * signal when dismiss is tapped.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Random = System.Random;

namespace BravoNor.UI
{
    public class SelectHeroForNewDeckScreenView : View
    {
        public DeckHeaderHeroSelectionPanelView DeckHeaderHeroSelectionPanelView;
        public BravoNor.Engine.FactionType Faction;

        /// <summary>
        /// The signal is created in code and left out of Unity serialization and the inspector, so
        /// listeners attach to this one instance at runtime.
        /// </summary>
        [System.NonSerialized]
        [HideInInspector]
        public Signal OnDismissTapped = new Signal();

        public void HandleDismissTap()
        {
            OnDismissTapped.Dispatch();
        }
    }

    [System.Serializable]
    public class SelectHeroForNewDeckScreenHeroConfig
    {
        public string HeroId;
        public BravoNor.Engine.FactionType FactionType;
        public Sprite HeroSelectionHeroIcon;
    }
}
