/*
 * Creates one screen-overlay canvas per key on first request and caches it, so later requests for
 * the same key return the same DebugCanvas. Each canvas scales from a 600x800 reference
 * resolution, follows the screen height, draws at sorting order 90 and is parented under
 * DebugCanvasRoot. Entries are never removed from the cache.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class UnityDebugCanvasProvider : DebugCanvasProvider
    {
        public const RenderMode CANVAS_RENDER_MODE = RenderMode.ScreenSpaceOverlay;
        /// <summary>
        /// Overlay canvases with a lower sorting order are drawn beneath this one.
        /// </summary>
        public const int CANVAS_SORTING_ORDER = 90;
        public const CanvasScaler.ScaleMode CANVAS_SCALE_MODE = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        public const int CANVAS_REFERENCE_RESOLUTION_X = 600;
        public const int CANVAS_REFERENCE_RESOLUTION_Y = 800;
        public const CanvasScaler.ScreenMatchMode CANVAS_SCREEN_MATCH_MODE = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        /// <summary>
        /// A weight of 1 scales by height alone: a 1200x1600 screen gives a scale of 1600/800 = 2
        /// whatever its width.
        /// </summary>
        public const float CANVAS_MATCH_WIDTH_OR_HEIGHT = 1f;
        private readonly Dictionary<string, DebugCanvas> CanvasMap = new Dictionary<string, DebugCanvas>();
        
        [Inject]
        public DebugCanvasRoot DebugCanvasRoot { private get; set; }
        
        public DebugCanvas GetOrCreateDebugCanvas(string key)
        {
            // If we don't have a debug canvas registered for the key, create a new one
            if (!CanvasMap.ContainsKey(key))
            {
                // A null key makes the dictionary throw ArgumentNullException.
                CanvasMap.Add(key, ConstructNewDebugCanvas(key));
            }
            
            // Return the debug canvas
            return CanvasMap[key];
        }

        private DebugCanvas ConstructNewDebugCanvas(string key)
        {
            // Create the GameObject
            var go = new GameObject($"DebugCanvas-{key}");
            // Adding a Canvas also gives the object a RectTransform, which DebugCanvas relies on
            // when it casts the transform.
            var canvas = go.AddComponent<Canvas>();
            var canvasScaler = go.AddComponent<CanvasScaler>();
            
            // Set the canvas parameters
            canvas.renderMode = CANVAS_RENDER_MODE;
            canvas.sortingOrder = CANVAS_SORTING_ORDER;
            canvasScaler.uiScaleMode = CANVAS_SCALE_MODE;
            canvasScaler.referenceResolution = new Vector2(CANVAS_REFERENCE_RESOLUTION_X, CANVAS_REFERENCE_RESOLUTION_Y);
            canvasScaler.screenMatchMode = CANVAS_SCREEN_MATCH_MODE;
            canvasScaler.matchWidthOrHeight = CANVAS_MATCH_WIDTH_OR_HEIGHT;

            // Parent the canvas to the DebugCanvasRoot's GameObject
            go.transform.SetParent(DebugCanvasRoot.gameObject.transform, false);
            
            // Create the DebugCanvas
            var debugCanvas = go.AddComponent<DebugCanvas>();
            // Both fields are set right after creation, because the DebugCanvas box builders read
            // the canvas and the root's font.
            debugCanvas.Canvas = canvas;
            debugCanvas.DebugCanvasRoot = DebugCanvasRoot;
            return debugCanvas;
        }
    }
}
