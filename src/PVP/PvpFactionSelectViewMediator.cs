/*
 * Connects the faction select view to the rest of the app. On register it binds two deck widget
 * controllers to the view's widgets and listens for the faction choice, storing it in the shared
 * PvpFactionSelection. On remove it undoes both.
 */
using BravoNor.Engine;
using BravoNor.UI;
using strange.extensions.mediation.impl;

namespace BravoNor.PVP {

    public class PvpFactionSelectViewMediator : Mediator {

        [Inject]
        public PvpFactionSelectView View { private get; set; }

        [Inject]
        public DeckWidgetViewController PlantWidgetController { private get; set; }

        [Inject]
        public DeckWidgetViewController ZombieWidgetController { private get; set; }

        [Inject]
        public PvpFactionSelection PvpFactionSelection { private get; set;}

        public override void OnRegister() {
            // Both containers' widgets must already exist when the mediator registers, or the
            // controllers get null views.
            PlantWidgetController.SetView(View.PlantWidget.DeckWidget);
            ZombieWidgetController.SetView(View.ZombieWidget.DeckWidget);
            View.FactionChosenSignal.AddListener(OnFactionChosen);
        }

        public override void OnRemove() {
            PlantWidgetController.SetView(null);
            ZombieWidgetController.SetView(null);
            View.FactionChosenSignal.RemoveListener(OnFactionChosen);
        }

        private void OnFactionChosen(FactionType faction) {
            PvpFactionSelection.SelectedFaction = faction;
        }
    }
}
