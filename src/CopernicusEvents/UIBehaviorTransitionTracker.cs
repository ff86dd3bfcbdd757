/*
 * Times one UI transition at a time, from a start screen to an end screen, and hands each edge to
 * the injected reporter. Initialize subscribes to the start, end and game-ready signals and must
 * be called before they fire. A start replaces any open transition with a new GUID and unscaled
 * start time. An end reports the elapsed unscaled time and clears the transition, and an end with
 * nothing open is only logged.
 */
using BravoNor.Game;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionEvent
    {
        public string TransitionID;
        public float StartGameTime;
    }

    public class UIBehaviorTransitionTracker
    {
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

        [Inject]
        public UIBehaviorTransitionEndSignal TransitionEndSignal { private get; set; }

        [Inject]
        public UIBehaviorTransitionTrackerReporterInterface TransitionTrackerReporter { private get; set; }

        [Inject]
        public TimeProvider TimeProvider { private get; set; }

        [Inject]
        public GuidGenerator GuidGenerator { private get; set; }

        [Inject]
        public GameReadySignal GameReadySignal { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        private UIBehaviorTransitionEvent CurrentTransition = null;

        public void Initialize()
        {
            TransitionStartSignal.AddListener(ReportTransitionStart);
            TransitionEndSignal.AddListener(ReportTransitionEnd);
            GameReadySignal.AddListener(OnGameStarted);
        }

        private void ReportTransitionStart(UIBehaviorTransitionTrackerScreen startScreen, string additionalInfo)
        {
            if (CurrentTransition != null)
            {
                ChannelLogger.LogDebug("METRICS", $"Attempting to start {startScreen} transition tracking while another transition tracking is in progress: {CurrentTransition.TransitionID}");
            }

            // An unfinished previous transition is dropped without an end report.
            CurrentTransition = new UIBehaviorTransitionEvent
            {
                TransitionID = GuidGenerator.GenerateGuid(),
                StartGameTime = TimeProvider.GetUnscaledTime()
            };
            ChannelLogger.LogVerbose("METRICS", $"Creating and reporting Transition from screen {startScreen} with TransitionID {CurrentTransition.TransitionID}");
            TransitionTrackerReporter.ReportStartTransitionToCopernicus(CurrentTransition.TransitionID, startScreen, additionalInfo);
        }

        private void ReportTransitionEnd(UIBehaviorTransitionTrackerScreen endScreen, string additionalInfo)
        {
            if (CurrentTransition == null)
            {
                ChannelLogger.LogDebug("METRICS",
                    "Attempted to end tracking for the current transition but the current transition was null " +
                    additionalInfo);
                return;
            }

            string transitionId = CurrentTransition.TransitionID;
            // Times are in unscaled seconds, so a start at 10.0 and an end at 12.5 give 2.5.
            float transitionTime = TimeProvider.GetUnscaledTime() - CurrentTransition.StartGameTime;

            TransitionTrackerReporter.ReportEndTransitionToCopernicus(transitionId, endScreen, additionalInfo, transitionTime);

            // Clearing the transition means a second end without a new start is logged and
            // ignored.
            CurrentTransition = null;
        }

        private void OnGameStarted()
        {
            string nodeId = GameConfig.ProgressionNode.NodeId;
            // Game start is reported by dispatching the end signal, which reaches
            // ReportTransitionEnd through its listener. The progression node id goes in as the
            // additional info.
            TransitionEndSignal.Dispatch(UIBehaviorTransitionTrackerScreen.GameStart, nodeId);
        }
    }
}
