/*
 * Shows the plant and zombie faction choices, each with a deck widget, driven by animator flags.
 * Picking a faction updates this view's animator, both buttons and both widget containers, then
 * reports the choice on FactionChosenSignal. Both containers must already hold a DeckWidget before
 * a faction is picked or a deck is configured.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.PVP {
    public class PvpFactionSelectView : View {
        public PvpModeDeckWidgetContainer PlantWidget;
        public PvpModeDeckWidgetContainer ZombieWidget;
        public Signal<FactionType> FactionChosenSignal = new Signal<FactionType>();
        public Button PlantButton;
        public Button ZombieButton;

        private Animator Animator;

        /// <summary>
        /// The signal is created with the view, so a mediator registered before Awake can subscribe.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            // SetMode, ToggleFaction and Play all use this cached Animator, so they must not run
            // before Awake.
            Animator = GetComponent<Animator>();
        }

        public void SetMode(PvpMode mode) {
            // Any mode other than None marks the mode as chosen.
            bool isModeChosen = !(PvpMode.None == mode);
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsModeChosen.Id, isModeChosen);
        }

        public void SelectPlants() {
            ToggleFaction(true);
            FactionChosenSignal.Dispatch(FactionType.Plants);
        }

        public void SelectZombies() {
            ToggleFaction(false);
            FactionChosenSignal.Dispatch(FactionType.Zombies);
        }

        /// <summary>
        /// Creates one widget per faction; each starts hidden inside its container.
        /// </summary>
        public void SetDeckWidgets( DeckWidgetFactory factory ) {
            PlantWidget.SetDeckWidget(factory, FactionType.Plants);
            ZombieWidget.SetDeckWidget(factory, FactionType.Zombies);
        }
 
        /// <summary>
        /// The plant container must already hold a widget, from SetDeckWidgets or its other
        /// SetDeckWidget overload.
        /// </summary>
        public void SetPlantDeck( DeckWidgetConfigurator configurator, string deckId ) {
            configurator.Configure( PlantWidget.DeckWidget, deckId );
        }
        
        public void SetZombieDeck( DeckWidgetConfigurator configurator, string deckId ) {
            configurator.Configure( ZombieWidget.DeckWidget, deckId );
        }

        /// <summary>
        /// The faction-chosen flag becomes true on the first pick, and nothing here sets it back to
        /// false.
        /// </summary>
        private void ToggleFaction( bool isPlants ) {
            Animator.SetBool(PvpModeSelectAnimatorProperty.IsFactionChosen.Id, true);
            Animator.SetBool(PvpModeSelectAnimatorProperty.Plants.Id, isPlants);
            Animator.SetBool(PvpModeSelectAnimatorProperty.Zombies.Id, !isPlants);
            SetIsSelected(PlantButton, isPlants);
            SetIsSelected(ZombieButton, !isPlants);
            PlantWidget.SetIsSelected(isPlants);
            ZombieWidget.SetIsSelected(!isPlants);
        }

        /// <summary>
        /// The selected button becomes non-interactive so it can't be clicked again, while its
        /// animator shows it as selected.
        /// </summary>
        private void SetIsSelected(Selectable button, bool isSelected) {
            button.interactable = !isSelected;
            button.animator.SetBool(PvpModeSelectAnimatorProperty.IsSelected.Id, isSelected);
        }

        public void Play() {
            Animator.SetTrigger(PvpModeSelectAnimatorProperty.PlayTrigger.Id);
        }
    }
}
