/*
 * Connects AddScreenToLayerSignal to LayersView: while the mediator is registered, each dispatch
 * forwards the screen and layer index to AddScreenToLayer, and removal detaches the listener.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.UI
{
    public class LayersViewMediator : Mediator {

        [Inject] public LayersView View { private get; set; }
        [Inject] public AddScreenToLayerSignal AddScreenToLayerSignal { private get; set; }

        public override void OnRegister() {
            AddScreenToLayerSignal.AddListener(AddScreenToLayer);
        }

        public override void OnRemove() {
            AddScreenToLayerSignal.RemoveListener(AddScreenToLayer);
        }

        private void AddScreenToLayer(ScreenToLayerValues values) {
            View.AddScreenToLayer(values.Screen, values.Layer);
        }
    }
}
