/*
 * Ends the match from a game over record. The model's game state and the input state change at
 * once, and a turn-state animation to the done phase is queued. The board updates and the signal
 * are handed to QueueChange.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// The match is over: the board shows who won, the local player's moves stop and
    /// GameOverSignal says whether the local player won.
    /// </summary>
    public class GameOverRecordProcessor : AnimatedRecordProcessor
    {
        public const string WON_TEXT = "Victory";
        public const string LOST_TEXT = "Defeat";

        [Inject]
        public GameOverSignal GameOverSignal { private get; set; }

        [Inject]
        public GameInputStateHolder InputState { private get; set; }

        public override void ProcessRecord(DataBagRecord record)
        {
            // The record's entity is taken as the loser: the local player won only when that
            // entity isn't local.
            bool localPlayerWon = !GameModel.IsLocalPlayer(record.GetEntityId(RecordKey.ENTITY_ID));
            GameModel.GameState = GameState.Over;
            InputState.GameInputState = GameInputState.WaitingForTurn;
            var turnState = AnimationFactory.CreateEffectAnimation<UpdateTurnStateAnimation>();
            turnState.NewTurnState = Turn.GameDonePhase;
            AnimationQueue.AddAnimation(turnState);
            QueueChange(() =>
            {
                BoardViews.GameView.SetPhase(Turn.GameDonePhase);
                BoardViews.GameView.SetEndTurnEnabled(false);
                BoardViews.GameView.ShowResult(localPlayerWon ? WON_TEXT : LOST_TEXT);
                // Dispatched inside the queued change, so listeners hear it along with the result
                // text, not when the record is processed.
                GameOverSignal.Dispatch(localPlayerWon);
            });
        }
    }
}
