/*
 * Stacks UI screens into numbered layer objects under this view. Three layers are made at Start
 * and more on demand, each announced through OnNewLayerCreatedSignal. Adding a screen parents it
 * to its layer, moves it to that layer's z depth and gives every canvas inside it a plane distance
 * in that layer's band of 100, so a higher index gets a smaller plane distance.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {
    public class LayersView : View {
        private const int STARTING_NUM_LAYERS = 3;
        private const int LAYER_Z_DISTANCE = 100;
        private const int CAMERA_POSITION = 500;

        public GameObject LayerObject;
        public Signal<GameObject>
            OnNewLayerCreatedSignal = new Signal<GameObject>();

        private readonly List<GameObject> Layers = new List<GameObject>();

        protected override void Start() {
            for (int i = 0; i < STARTING_NUM_LAYERS; i++) {
                CreateLayer();
            }
        }

        private void CreateLayer() {
            GameObject layer = Instantiate(LayerObject);
            layer.name = "Layer" + Layers.Count;
            layer.transform.SetParent(transform, false);
            Layers.Add(layer);

            OnNewLayerCreatedSignal.Dispatch(layer);
        }

        public void AddScreenToLayer(GameObject screen, int layer) {
            // Missing layers are created first, so index 5 with three layers builds layers 3, 4
            // and 5.
            while (layer >= Layers.Count)
                CreateLayer();

            // A screen already in the layer is left untouched, skipping the sorting and the alpha
            // reset.
            if (screen.transform.IsChildOf(Layers[layer].transform))
                return;

            screen.transform.SetParent(Layers[layer].transform);
            SetupScreensLayerSorting(screen, layer);
            var canvasGroup = screen.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
                canvasGroup.alpha = 1f;
        }

        private static void SetupScreensLayerSorting(GameObject screen, int layer) {
            SetZDepth(screen, layer);
            SetupCanvasPlaneDistances(screen, layer);
        }

        private static void SetupCanvasPlaneDistances(GameObject screen, int layer) {
            var canvases = screen.GetComponentsInChildren<Canvas>();
            foreach (Canvas canvas in canvases) {
                // Keeps only the offset within a band and then adds the layer base: 512 on layer 1
                // becomes 12 + 400 = 412.
                canvas.planeDistance %= 100;
                canvas.planeDistance += GetPlaneDistance(layer);
            }
        }

        private static void SetZDepth(GameObject screen, int layerIndex) {
            Vector3 position = screen.transform.position;
            screen.transform.position = new Vector3(position.x, position.y, GetLayerZAxis(layerIndex));
        }

        /// <summary>
        /// Layer 0 gives 500, and layer 2 gives -200 + 500 = 300.
        /// </summary>
        public static int GetPlaneDistance(int layerIndex) {
            return GetLayerZAxis(layerIndex) + CAMERA_POSITION;
        }

        private static int GetLayerZAxis(int layerIndex) {
            return -LAYER_Z_DISTANCE * layerIndex;
        }
    }
}
