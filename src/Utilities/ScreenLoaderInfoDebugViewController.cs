/*
 * Shows a debug text overlay listing the textures used by each screen the ScreenLoader currently
 * holds. CycleLevel steps the level Off, Totals, Full and back to Off. Leaving Off starts a
 * coroutine on RoutineRunner that rebuilds the text once per frame. Each rebuild walks grid
 * layers, then screen requests, then the SpriteRenderer and Image sprites under each request's
 * root, and counts references per texture. Returning to Off stops the coroutine and hides the
 * debug canvas.
 */
using LanroNix.Utilities;
using BravoNor.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class ScreenLoaderInfoDebugViewController
    {
        /// <summary>
        /// Every canvas lookup in this class uses this key, so starting, stopping and updating all
        /// act on the same debug canvas.
        /// </summary>
        private const string SCREEN_INFO_DEBUG_KEY = "ScreenLoaderInfo";
        private const string MEMORY_UNKNOWN_COLOR_STRING = "yellow";
        private const string MEMORY_GOOD_COLOR_STRING = "green";
        private const string MEMORY_WARNING_COLOR_STRING = "orange";
        private const string MEMORY_ERROR_COLOR_STRING = "red";

        /// <summary>
        /// Byte thresholds for one request's summed texture size: 8 MiB turns the value orange and
        /// 15 MiB turns it red.
        /// </summary>
        private const long MEMORY_TOTAL_WARNING_LEVEL = 8 * 1024 * 1024;
        private const long MEMORY_TOTAL_ERROR_LEVEL = 15 * 1024 * 1024;
        /// <summary>
        /// Byte thresholds for a single texture: 1 MiB turns the value orange and 2 MiB turns it
        /// red.
        /// </summary>
        private const long MEMORY_TEXTURE_WARNING_LEVEL = 1 * 1024 * 1024;
        private const long MEMORY_TEXTURE_ERROR_LEVEL = 2 * 1024 * 1024;

        [Inject]
        public DebugCanvasProvider DebugCanvasProvider { private get; set; }
        [Inject]
        public BravoNor.Engine.Utilities.IRoutineRunner RoutineRunner { private get; set; }
        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        /// <summary>
        /// Off exactly when no update coroutine has been started by CycleLevel.
        /// </summary>
        private ScreenInfoDebugLevel CurrentDebugLevel = ScreenInfoDebugLevel.Off;

        /// <summary>
        /// Created on the first update that finds a canvas, then reused for every later frame.
        /// </summary>
        private TMPro.TextMeshProUGUI DebugTextArea;

        /// <summary>
        /// Kept so StopCoroutine is given the same enumerator instance that was started.
        /// </summary>
        private IEnumerator UpdateEnumerator;

        /// <summary>
        /// Example: from Full (2), adding 1 gives LastMarker (3), which wraps to Off and stops
        /// updating. Totals to Full neither starts nor stops anything, because the running routine
        /// reads CurrentDebugLevel on each update. Starting happens before the new level is stored,
        /// but the first refresh runs only after the routine's initial yield, when the new level is
        /// already set.
        /// </summary>
        public void CycleLevel()
        {
            ScreenInfoDebugLevel newLevel = CurrentDebugLevel + 1;
            if (newLevel >= ScreenInfoDebugLevel.LastMarker )
            {
                newLevel = ScreenInfoDebugLevel.Off;
            }

            if (CurrentDebugLevel == ScreenInfoDebugLevel.Off)
            {
                StartUpdating();
            }
            else if (newLevel == ScreenInfoDebugLevel.Off)
            {
                StopUpdating();
            }

            CurrentDebugLevel = newLevel;
        }

        public ScreenInfoDebugLevel GetCurrentDebugLevel()
        {
            return CurrentDebugLevel;
        }

        private void StartUpdating()
        {
            // The provider may return null, so the canvas is only shown when one exists.
            DebugCanvas debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            if (debugCanvas != null)
            {
                debugCanvas.Canvas.gameObject.SetActive(true);
            }

            // Stops any routine still running so that only one update loop is ever active.
            if (UpdateEnumerator != null)
            {
                StopUpdating();
            }

            UpdateEnumerator = UpdateRoutine();
            RoutineRunner.StartCoroutine(UpdateEnumerator);
        }

        private void StopUpdating()
        {
            // The canvas is hidden even when no routine is running. The early return below skips
            // StopCoroutine when there is nothing to stop.
            DebugCanvas debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            if (debugCanvas != null)
            {
                debugCanvas.Canvas.gameObject.SetActive(false);
            }

            if (UpdateEnumerator == null)
            {
                return;
            }

            RoutineRunner.StopCoroutine(UpdateEnumerator);
            UpdateEnumerator = null;
        }

        /// <summary>
        /// Yields before every refresh, so the first refresh comes one frame after starting. It
        /// never ends by itself; only StopCoroutine ends it.
        /// </summary>
        public IEnumerator UpdateRoutine()
        {
            while (true)
            {
                yield return null;
                DoUpdate();
            }
        }

        private void DoUpdate()
        {
            DebugCanvas debugCanvas = DebugCanvasProvider.GetOrCreateDebugCanvas(SCREEN_INFO_DEBUG_KEY);
            if (debugCanvas == null)
            {
                return;
            }

            if (DebugTextArea == null)
            {
                // White text on a black background at 0.7 alpha, anchored top-left and allowed to
                // overflow its box rather than be clipped.
                DebugTextArea = debugCanvas.CreateAutoSizeTextBox(5, 5, 15, Color.white, new Color(0, 0, 0, 0.7f));
                DebugTextArea.alignment = TMPro.TextAlignmentOptions.TopLeft;
                DebugTextArea.OverflowMode = TMPro.TextOverflowModes.Overflow;
            }

            StringBuilder stringBuilder = new StringBuilder();
            // The text is rebuilt from scratch every frame from the loader's current screen grid.
            LogMemoryUsage(stringBuilder, ScreenLoader.GetScreenGrid());

            DebugTextArea.text = stringBuilder.ToString();
        }

        /// <summary>
        /// Tally for one texture within one request. References counts the sprite renderers and
        /// images that point at it.
        /// </summary>
        private class TextureEntry
        {
            public Texture Texture;
            public int RuntimeMemorySize;
            public int References;
        }

        /// <summary>
        /// The first sighting of a texture adds it with References 1 and size -1, which marks the
        /// size as unknown; later sightings only increment the count. Example: three Images sharing
        /// one texture give one entry with References 3.
        /// </summary>
        private void UpdateEntry(IDictionary<Texture, TextureEntry> entries, Texture newEntry)
        {
            if (entries.ContainsKey(newEntry))
            {
                entries[newEntry].References++;
            }
            else
            {
                entries.Add(newEntry, new TextureEntry
                {
                    References = 1,
                    RuntimeMemorySize = -1,
                    Texture = newEntry
                });
            }
        }

        private void LogMemoryUsage(StringBuilder stringBuilder, ScreenGrid screenGrid)
        {
            stringBuilder.Append("===== ScreenLoader Texture References =====\n");

            int numberOfActiveLayers = screenGrid.GetNumberOfActiveLayers();
            // Walks layer indices 0 up to one less than the active-layer count.
            for (int layerIndex = 0; layerIndex < numberOfActiveLayers; ++layerIndex)
            {
                ScreenGrid.ScreenLayer layer = screenGrid.GetLayer(layerIndex);
                stringBuilder.AppendFormat("- Layer {0}\n", layerIndex);

                LogMemoryUsageForLayer(stringBuilder, layer);
            }
        }

        private void LogMemoryUsageForLayer(StringBuilder stringBuilder, ScreenGrid.ScreenLayer layer)
        {
            for (int i = 0; i < layer.ScreenRequests.Count; ++i)
            {
                ScreenRequest screenRequest = layer.ScreenRequests[i];
                stringBuilder.AppendFormat("   - ScreenRequest {0}: {1}\n", i, screenRequest.Name);

                LogMemoryUsageForRequest(stringBuilder, screenRequest);
            }
        }

        private void LogMemoryUsageForRequest(StringBuilder stringBuilder, ScreenRequest request)
        {
            if (request.RootGameObject == null)
            {
                stringBuilder.AppendFormat("      - RootGameObject is NULL\n");
                return;
            }

            // A new dictionary is made for each request, so a texture used by two requests is
            // counted separately in each.
            Dictionary<Texture, TextureEntry> textureUsage = new Dictionary<Texture, TextureEntry>();
            // Passing true includes components on inactive children, so hidden parts of the screen
            // still count.
            SpriteRenderer[] spriteRenderers = request.RootGameObject.GetComponentsInChildren<SpriteRenderer>(true);
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                if (spriteRenderer.sprite != null)
                {
                    UpdateEntry(textureUsage, spriteRenderer.sprite.texture);
                }
            }

            Image[] images = request.RootGameObject.GetComponentsInChildren<Image>(true);
            foreach (Image image in images)
            {
                if (image.sprite != null)
                {
                    UpdateEntry(textureUsage, image.sprite.texture);
                }
            }

            // Orders the entries by size, largest first. List.Sort is not stable, so entries of
            // equal size come out in no fixed order.
            List<TextureEntry> sortedEntries = new List<TextureEntry>(textureUsage.Values);
            sortedEntries.Sort((TextureEntry a, TextureEntry b) =>
            {
                return b.RuntimeMemorySize.CompareTo(a.RuntimeMemorySize);
            });

            long totalMemory = 0;
            for (int i = 0; i < sortedEntries.Count; ++i)
            {
                TextureEntry textureEntry = sortedEntries[i];
                totalMemory += textureEntry.RuntimeMemorySize;
            }

            stringBuilder.AppendFormat("      - {0} Textures, total size: {1}\n", textureUsage.Count, GetFormattedMemoryString(totalMemory, MEMORY_TOTAL_WARNING_LEVEL, MEMORY_TOTAL_ERROR_LEVEL));

            // At Totals only the summary line above is written. Full also lists every texture.
            if (CurrentDebugLevel >= ScreenInfoDebugLevel.Full)
            {
                for (int i = 0; i < sortedEntries.Count; ++i)
                {
                    TextureEntry textureEntry = sortedEntries[i];
                    stringBuilder.AppendFormat("         - {0}, references: {1}, size: {2}\n", textureEntry.Texture.name, textureEntry.References,
                            GetFormattedMemoryString(textureEntry.RuntimeMemorySize, MEMORY_TEXTURE_WARNING_LEVEL, MEMORY_TEXTURE_ERROR_LEVEL));
                }
            }
        }

        /// <summary>
        /// A negative size prints "???" in orange. Otherwise a size below warningLevel is green,
        /// below errorLevel orange, else red. Example: 10 MiB against the 8 MiB and 15 MiB total
        /// thresholds is orange. The result is a TextMeshPro rich-text color tag.
        /// </summary>
        private string GetFormattedMemoryString(long runtimeMemorySize, long warningLevel, long errorLevel)
        {
            string runtimeSizeString = runtimeMemorySize >= 0 ? TextUtils.FormatBytes(runtimeMemorySize) : "???";

            string textColorString;

            if (runtimeMemorySize < 0)
            {
                textColorString = MEMORY_WARNING_COLOR_STRING;
            }
            else if (runtimeMemorySize < warningLevel)
            {
                textColorString = MEMORY_GOOD_COLOR_STRING;
            }
            else if (runtimeMemorySize < errorLevel)
            {
                textColorString = MEMORY_WARNING_COLOR_STRING;
            }
            else
            {
                textColorString = MEMORY_ERROR_COLOR_STRING;
            }

            return string.Format("<color={0}>{1}</color>", textColorString, runtimeSizeString);
        }

        /// <summary>
        /// Values run consecutively from 0. LastMarker sits one past the last real level so that
        /// CycleLevel can detect the wrap, so any new level must be declared before it.
        /// </summary>
        public enum ScreenInfoDebugLevel : int
        {
            Off = 0,

            Totals,
            Full,

            LastMarker,
        };
    }
}
