/*
 * Builds the Performance and Game debug-menu entries and the load-delay picker node they use.
 * AddEntries registers each entry with a slash-separated label and a callback. The callbacks
 * toggle the metrics overlay through the show and hide signals while tracking visibility in
 * DebugConfig, write collected automation timings as JSON files, cycle the screen-loader info
 * view, set Unity's frame-rate and vsync settings, or dispatch a fixed automated-game request.
 * SetLoadDelayAmountDebugNode offers the same delay choices two ways: as child notifier nodes for
 * the uGUI menu and as buttons drawn in DrawControls for the IMGUI menu, and both write
 * AsyncLoadingDelayAmount.
 */
using System.Collections.Generic;
using BravoNor.AutomationServer;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Cheats.Automation
{
    /// <summary>
    /// Collaborators arrive by property injection; DebugConfig is read while AddEntries runs, and
    /// the rest are read only when an entry is clicked.
    /// </summary>
    public class PerformanceDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public PlayAutomatedGameSignal PlayAutomatedGameSignal { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }
        
        [Inject]
        public ShowPerformanceMetricsSignal ShowPerformanceMetricsSignal { private get; set; }
        [Inject]
        public HidePerformanceMetricsSignal HidePerformanceMetricsSignal { private get; set; }
        [Inject]
        public AutomationServerData AutomationData { private get; set;}
        
        [Inject]
        public Engine.Data.JsonClassDeserializationWrapper JsonWrapper { private get; set; }

        [Inject]
        public Engine.ChannelLogger Logger { private get; set; }

        [Inject]
        public ScreenLoaderInfoDebugViewController ScreenLoaderInfoDebugViewController { private get; set; }

        [Inject]
        public Application.FilePaths FilePaths { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Performance/Play automated game", BuildAndDispatchAutomatedGamePlay);


            AddMetricsToggles(entrySet);
            AddAsyncLoadDelayMenu(entrySet);

            entrySet.AddActionEntry("Performance/Print Timings", PrintTimedData);

            AddScreenMemoryUsageEntry(entrySet);
            AddFpsEntries(entrySet);
            AddVSyncEntries(entrySet);
        }

        private void AddMetricsToggles(DebugMenuEntrySet entrySet)
        {
            AddMetricsToggle(entrySet, PerformanceRunType.All);
            AddMetricsToggle(entrySet, PerformanceRunType.Fps);
            AddMetricsToggle(entrySet, PerformanceRunType.Memory);
        }

        private void AddMetricsToggle(DebugMenuEntrySet entrySet, PerformanceRunType runType)
        {
            // The enum value is appended to the label, e.g. PerformanceRunType.Memory gives
            // "Performance/Toggle Metrics : Memory"; the lambda captures the parameter, so each
            // entry keeps its own run type.
            entrySet.AddActionEntry("Performance/Toggle Metrics : " + runType, () => ToggleMetrics(runType));
        }

        private void ToggleMetrics(PerformanceRunType runType)
        {
            // All three toggles share one visibility flag: while the overlay is shown, any toggle
            // hides it, whatever its run type. Example: show with All, then click the Memory
            // toggle, and the overlay is hidden rather than switched to Memory.
            if(DebugConfig.PerformanceMetricsVisible)
                HidePerformanceMetricsSignal.Dispatch();
            else
                ShowPerformanceMetricsSignal.Dispatch(runType);

            // The flag is flipped only after the signal is dispatched, so listeners still see the
            // old value of PerformanceMetricsVisible.
            DebugConfig.PerformanceMetricsVisible = !DebugConfig.PerformanceMetricsVisible;
        }

        private void AddScreenMemoryUsageEntry(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Performance/Show Screenloader Info", () => {
                ScreenLoaderInfoDebugViewController.CycleLevel();
            });
        }

        private void AddAsyncLoadDelayMenu(DebugMenuEntrySet entrySet)
        {
            // The list order is the order of the buttons and child nodes; 3 is an int literal
            // converted to 3f.
            var setDelayMenu = new SetLoadDelayAmountDebugNode(DebugConfig,
                new List<float> {0f, 0.5f, 1f, 3});

            // The current delay is fixed into the label when the entry is built, so picking a new
            // value does not change this text until the entries are built again.
            entrySet.AddEntry("Performance/Set Load Delay (" + DebugConfig.AsyncLoadingDelayAmount + ")", setDelayMenu);
        }

        private void AddFpsEntries(DebugMenuEntrySet entrySet)
        {
            // -1 tells Unity to use the platform's default frame rate instead of a cap.
            AddFpsEntry(-1, entrySet);
            AddFpsEntry(10, entrySet);
            AddFpsEntry(15, entrySet);
            AddFpsEntry(30, entrySet);
            AddFpsEntry(60, entrySet);
        }

        private void AddFpsEntry(int fps, DebugMenuEntrySet entrySet) 
        {
            entrySet.AddActionEntry("Game/Max FPS/" + fps, () =>
            {
                UnityEngine.Application.targetFrameRate = fps;
                // Unity ignores targetFrameRate while vSyncCount is non-zero on most platforms, so
                // vsync is switched off for the cap to take effect.
                QualitySettings.vSyncCount = 0;
            });
        }

        private void AddVSyncEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Game/VSync/ Off", () => QualitySettings.vSyncCount = 0);
            entrySet.AddActionEntry("Game/VSync/ On", () => QualitySettings.vSyncCount = 1);
            // vSyncCount 2 presents on every second vertical blank, e.g. a 60 Hz display gives at
            // most 30 frames per second.
            entrySet.AddActionEntry("Game/VSync/2x", () => QualitySettings.vSyncCount = 2);
        }

        /// <summary>
        /// The files are written in sequence, so an I/O exception in the first stops the second
        /// from being written.
        /// </summary>
        private void PrintTimedData()
        {
            PrintAllTimings();
            PrintTimingSteps();
        }

        private void PrintAllTimings()
        {
            // Passing Timings.GetType() serializes with the object's concrete runtime type.
            var jsonTimings = JsonWrapper.SerializePretty(AutomationData.Timings.GetType(), AutomationData.Timings);
            var path = System.IO.Path.Combine(FilePaths.ExternalDataPath, "timings.json");
            // WriteAllText replaces any earlier timings.json, so each print keeps only the latest
            // snapshot.
            System.IO.File.WriteAllText(path, jsonTimings);

            Logger.LogDebug("COMMANDS", "Printed command timings to : " + path);
        }

        private void PrintTimingSteps()
        {
            var jsonTimings = JsonWrapper.SerializePretty(AutomationData.TimingSteps.GetType(), AutomationData.TimingSteps);
            var path = System.IO.Path.Combine(FilePaths.ExternalDataPath, "timing_steps.json");
            System.IO.File.WriteAllText(path, jsonTimings);

            Logger.LogDebug("COMMANDS", "Printed timing steps to : " + path);
        }

        private void BuildAndDispatchAutomatedGamePlay()
        {
            // The node and progression ids are fixed strings, so every click requests the same
            // automated run and skips hero select.
            var request = new AutomationStartGameRequest()
            {
                NodeId = "AutoPlay_Node_Plants",
                ProgressionId = "AutomatedGameProgression",
                SkipHeroSelectScreen = true
            };

            PlayAutomatedGameSignal.Dispatch(request);
        }
    }

    /// <summary>
    /// Debug-menu node for picking the async-load delay from a fixed list: one child node per value
    /// for the uGUI renderer, and buttons drawn directly for the IMGUI renderer.
    /// </summary>
    public class SetLoadDelayAmountDebugNode : DebugEntryNode
    {
        private readonly DebugConfig DebugConfig;
        private readonly List<float> DelayAmounts;
        /// <summary>
        /// Kept across OnGUI passes so the scroll view remembers its offset, since immediate-mode
        /// GUI holds no state of its own.
        /// </summary>
        private Vector2 ControlsScrollPos;

        public SetLoadDelayAmountDebugNode(DebugConfig debugConfig, List<float> delayAmounts)
        {
            DebugConfig = debugConfig;
            DelayAmounts = delayAmounts;
            // Children are built in the constructor, so DelayAmounts must be assigned first;
            // values added to the list later appear in DrawControls but get no child node.
            AddChildrenForUguiMenuRenderer();
        }

        void AddChildrenForUguiMenuRenderer()
        {
            for (int i = 0; i < DelayAmounts.Count; i++)
            {
                // Copying into a local declared inside the loop gives each listener its own value;
                // capturing i would read i's value after the loop has finished.
                var delayAmount = DelayAmounts[i];
                // Depth is read while the constructor runs, so each child sits one level below
                // this node's depth at that moment; the label uses the current culture, e.g. 0.5
                // may show as 0,5.
                var notifierNode = new NotifierDebugEntryNode
                {
                    Depth = Depth + 1,
                    Parent = this,
                    Name = string.Format("{0}", delayAmount)
                };
                notifierNode.Clicked.AddListener(() => DebugConfig.AsyncLoadingDelayAmount = delayAmount);

                Children.Add(notifierNode);
            }
        }

        public override bool Draw(bool active)
        {
            // Returns true only for the GUI event in which the button was clicked.
            var pressed = GUILayout.Button(FormattedName(active), GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight));
            return pressed;
        }

        public override void DrawControls()
        {
            // BeginScrollView is paired with the EndScrollView below, and the returned offset is
            // stored back so scrolling persists.
            ControlsScrollPos = GUILayout.BeginScrollView(ControlsScrollPos);

            var buttonOptions = GUILayout.MinHeight(LegacyGuiDebugRendererConstants.MinButtonHeight);

            foreach (var delayAmount in DelayAmounts)
            {
                // Clicking a value writes it straight to DebugConfig, with the same effect as the
                // matching uGUI child.
                if (GUILayout.Button(string.Format("{0}", delayAmount), buttonOptions))
                {
                    DebugConfig.AsyncLoadingDelayAmount = delayAmount;
                }
            }
            GUILayout.EndScrollView();
        }    
    }
}
