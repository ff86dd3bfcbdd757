/*
 * Runs PvP game setup as a retained command that ends on whichever comes first: a success signal,
 * a failure signal, or regaining app focus after too long away. It sends match-progress events at
 * start, success and failure. Every outcome removes all three listeners before touching the game
 * model.
 */
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Application;
using BravoNor.Multiplayer.Networking;
using BravoNor.CopernicusEvents;

namespace BravoNor.PVP {

    public class PvpInitializeGameStateCommand : TimedCommand {
        [Inject]
        public PvpGameInitializer GameInitializer { private get; set; }

        [Inject]
        public PvpGameInitSuccessSignal PvpGameInitSuccessSignal { private get; set; }

        [Inject]
        public PvpGameInitFailureSignal PvpGameInitFailureSignal { private get; set; }

        [Inject]
        public GameReadySignal GameReadySignal { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }

        [Inject]
        public AppGainedFocusSignal GainedFocusSignal { private get; set; }

        [Inject]
        public InactiveTimeThresholdDecider InactiveTimeThresholdDecider { private get; set; }

        protected override void OnExecute() {
            // Retained so the command stays alive until a handler calls Release or Fail.
            Retain();
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.InitGameStart);
            // Listeners are added before InitializeGame, so a result dispatched during that call
            // is still caught.
            PvpGameInitSuccessSignal.AddListener(HandeGameInitSuccess);
            PvpGameInitFailureSignal.AddListener(HandleGameInitFailed);
            GainedFocusSignal.AddListener(HandleGainedFocus);
            GameInitializer.InitializeGame();
        }

        private void HandleGainedFocus(float timeInactive) {
            // A shorter absence is ignored and setup keeps going.
            if (InactiveTimeThresholdDecider.HasExceededThreshold(timeInactive)) {
                GameInitializer.CancelInit();
                // The cancelled setup is then handled as an ordinary failure with a
                // default-constructed GameError.
                HandleGameInitFailed(new GameError());
            }
        }

        private void HandleGameInitFailed(GameError error) {
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.InitGameError);
            RemoveListeners();
            GameModel.SetErrorState(error);
            // GameReadySignal fires on failure too, after the error state is set on the model.
            GameReadySignal.Dispatch();
            Fail();
        }

        public void HandeGameInitSuccess() {
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.PreGame);
            RemoveListeners();
            // Success marks the game Running, the state the inactivity check requires before it
            // ends a game.
            GameModel.GameState = GameState.Running;
            Release();
        }

        private void RemoveListeners() {
            GainedFocusSignal.RemoveListener(HandleGainedFocus);
            PvpGameInitSuccessSignal.RemoveListener(HandeGameInitSuccess);
            PvpGameInitFailureSignal.RemoveListener(HandleGameInitFailed);
        }
    }
}
