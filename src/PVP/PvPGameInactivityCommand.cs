/*
 * Ends a running PvP game once the injected inactivity time passes the threshold. It marks the
 * player disconnected, clears the turn timers, cancels pending polls and then dispatches the
 * end-game signal.
 */
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.PVP {
    public class PvPGameInactivityCommand : HeroesCommand {
        [Inject]
        public float TimeInactive { private get; set; }

        [Inject]
        public InactiveTimeThresholdDecider TimeThresholdDecider { private get; set; }

        [Inject]
        public EndGameDueToInactivitySignal EndGameSignal { private get; set; }

        [Inject]
        public PvpMessagePoller Poller { private get; set; }

        [Inject]
        public TurnTimerStack TurnTimers { private get; set; }

        [Inject]
        public BravoNor.Core.Utilities.GameModel GameModel { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        public override void Execute() {
            if (ShouldStopGameDueToInactivity()) {
                PvpModel.PlayerConnectivity = Connectivity.Disconnected;
                TurnTimers.Clear();
                Poller.CancelExistingPollRequests();
                // The signal goes out last, after timers and polls are stopped and connectivity is
                // set to Disconnected.
                EndGameSignal.Dispatch();
            }
        }

        /// <summary>
        /// Both conditions must hold. If the game is not in the Running state, exceeding the
        /// threshold changes nothing.
        /// </summary>
        private bool ShouldStopGameDueToInactivity() {
            return TimeThresholdDecider.HasExceededThreshold(TimeInactive) 
                && GameModel.GameState == Core.Utilities.GameState.Running;
        }
    }
}
